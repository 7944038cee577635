using RG_AnalysisInterfaces;

namespace RG_RunTimeSettingsIP
{
	// The run-time settings of the results ([RunTimeSettings] of each .lrr).
	public class TRG_RunTimeSettingsIP : TRG_AnalysisIP
	{
		public override string ProcessInstruction(string AReportDir) =>
			LrrSection("RunTimeSettings");
	}
}

namespace RG_RunTimeSettingsIP.Units
{
	public sealed class RG_RunTimeSettingsIP { }
}
