/*
 * For each graph, writes its HTML-encoded description as a paragraph under the graph's title.
 */
using RG_AnalysisInterfaces;

namespace RG_ChartDescIP
{
	// The descriptions of the graphs.
	public class TRG_ChartDescIP : TRG_AnalysisIP
	{
		public override string ProcessInstruction(string AReportDir) =>
			ForEachChart((C, I) => "<p>" + Encode(C.Description) + "</p>\n");
	}
}

namespace RG_ChartDescIP.Units
{
	public sealed class RG_ChartDescIP { }
}
