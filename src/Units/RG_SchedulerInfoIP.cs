using RG_AnalysisInterfaces;

namespace RG_SchedulerInfoIP
{
	// The scenario's schedule ([Scheduler] of each .lrr).
	public class TRG_SchedulerInfoIP : TRG_AnalysisIP
	{
		public override string ProcessInstruction(string AReportDir) =>
			LrrSection("Scheduler");
	}
}

namespace RG_SchedulerInfoIP.Units
{
	public sealed class RG_SchedulerInfoIP { }
}
