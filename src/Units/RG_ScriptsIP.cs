using RG_AnalysisInterfaces;

namespace RG_ScriptsIP
{
	// The scripts of the results ([Scripts] of each .lrr).
	public class TRG_ScriptsIP : TRG_AnalysisIP
	{
		public override string ProcessInstruction(string AReportDir) =>
			LrrSection("Scripts");
	}
}

namespace RG_ScriptsIP.Units
{
	public sealed class RG_ScriptsIP { }
}
