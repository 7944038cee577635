/*
 * Shared constants; filters hold and test the time range under TIME_DIM_NAME.
 */
namespace LraConstants.Units
{
	public sealed class LraConstants
	{
		public const string GRAPH_EXTENSION = ".def";
		public const string TIME_DIM_NAME = "Scenario Elapsed Time";
		public const string MSG_ERR_CANNOT_SYNC_JET_DELIMITER_WITH_LISTSEPARATOR = "Cannot set the database delimiter to the list separator.";
	}
}
