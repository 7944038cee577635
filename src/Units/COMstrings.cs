/*
 * Declares message identifiers as string constants, each marked with TResourceKeyStringAttribute
 * and valued as the class name, a colon and the constant's own name.
 */
using System.Runtime.CompilerServices;
using Borland.Delphi;
namespace COMstrings.Units
{
	public sealed class COMstrings
	{
		/// <summary>
		/// Initialises the base runtime unit before running the empty hook, so the constants' unit
		/// is ready once this class is first touched.
		/// </summary>
		static COMstrings()
		{
			RuntimeHelpers.RunClassConstructor(typeof(Borland.Delphi.Units.System).TypeHandle);
			ThisClassStaticConstructor();
		}

		/// <summary>
		/// The value is an identifier, not display text: REPORT_NOT_FOUND holds the unit prefix
		/// plus its own name, and each new entry should keep that same pattern.
		/// </summary>
		[TResourceKeyStringAttribute()]
		public const string REPORT_NOT_FOUND = "COMstrings:REPORT_NOT_FOUND";

		[TResourceKeyStringAttribute()]
		public const string SAVING_PATH_NULL = "COMstrings:SAVING_PATH_NULL";

		[TResourceKeyStringAttribute()]
		public const string NO_CURRENT_SESSION = "COMstrings:NO_CURRENT_SESSION";

		[TResourceKeyStringAttribute()]
		public const string SESSION_PATH_NULL = "COMstrings:SESSION_PATH_NULL";

		[TResourceKeyStringAttribute()]
		public const string NO_LRA_FILE = "COMstrings:NO_LRA_FILE";

		[TResourceKeyStringAttribute()]
		public const string FAIL_TO_OPEN_SES = "COMstrings:FAIL_TO_OPEN_SES";

		[TResourceKeyStringAttribute()]
		public const string NO_XLS_FILE_NAME = "COMstrings:NO_XLS_FILE_NAME";

		[TResourceKeyStringAttribute()]
		public const string REPORT_LIST_EMPTY = "COMstrings:REPORT_LIST_EMPTY";

		[TResourceKeyStringAttribute()]
		public const string FAIL_TO_CONVERT_SES = "COMstrings:FAIL_TO_CONVERT_SES";

		[TResourceKeyStringAttribute()]
		public const string PROBLEM_CREATING_WS = "COMstrings:PROBLEM_CREATING_WS";

		[TResourceKeyStringAttribute()]
		public const string FAILED_TO_ANALYZE = "COMstrings:FAILED_TO_ANALYZE";

		public static void ThisClassStaticConstructor() 
		{
		}
	}
}
