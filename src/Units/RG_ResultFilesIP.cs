/*
 * Lists each result of the result manager, in index order, as a row holding its name and file
 * path.
 */
using System.Linq;
using RG_AnalysisInterfaces;

namespace RG_ResultFilesIP
{
	// The files of the results.
	public class TRG_ResultFilesIP : TRG_AnalysisIP
	{
		public override string ProcessInstruction(string AReportDir) =>
			Table(Results.Select(R => new[] { R.ResultName, R.ResultPath }));
	}
}

namespace RG_ResultFilesIP.Units
{
	public sealed class RG_ResultFilesIP { }
}
