/*
 * Returns the summary document's HTML, or an empty string when no summary document is set.
 */
using RG_AnalysisInterfaces;

namespace RG_ScenarioSummaryIP
{
	// The session's summary.
	public class TRG_ScenarioSummaryIP : TRG_AnalysisIP
	{
		public override string ProcessInstruction(string AReportDir) =>
			LraGlobals.Units.LraGlobals.GLra_SummaryDoc?.GetHtml() ?? "";
	}
}

namespace RG_ScenarioSummaryIP.Units
{
	public sealed class RG_ScenarioSummaryIP { }
}
