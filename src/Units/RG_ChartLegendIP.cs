/*
 * For each graph, writes its legend as an HTML table under the graph's title.
 */
using RG_AnalysisInterfaces;

namespace RG_ChartLegendIP
{
	// The legends of the graphs.
	public class TRG_ChartLegendIP : TRG_AnalysisIP
	{
		public override string ProcessInstruction(string AReportDir) =>
			ForEachChart((C, I) =>
			{
				// The graph's tables are adjusted before its legend array is read.
				C.AdjustTables();
				return LraReportGen.Units.LraReportGen.LegendTable(C.GetChartDataObject().GetLegendArr(true, -1));
			});
	}
}

namespace RG_ChartLegendIP.Units
{
	public sealed class RG_ChartLegendIP { }
}
