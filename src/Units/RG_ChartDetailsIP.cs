/*
 * For each graph, builds a table of its chart type, measurement, x axis and granularity, with the
 * row labels mapped through the UI names. The granularity comes from the first granularity item
 * only.
 */
using System.Linq;
using RG_AnalysisInterfaces;

namespace RG_ChartDetailsIP
{
	// What each graph shows: its kind, measurement, x axis and granularity.
	public class TRG_ChartDetailsIP : TRG_AnalysisIP
	{
		public override string ProcessInstruction(string AReportDir) =>
			ForEachChart((C, I) =>
			{
				string GroupByName = "", Granularity = "";
				groupbydata.TTimeScaleType TimeScale = groupbydata.TTimeScaleType.tstnone;
				// A graph with no granularity items keeps an empty granularity.
				if (C.GetChartDataObject().GetGranularityObject().GranularityItemsCount > 0)
					C.GetChartDataObject().GetGranularityObject().GetGranularityItem(0, ref GroupByName, ref Granularity, ref TimeScale);
				return Table(new[] { new[] { "ChartType", C.GetChartType().ToString() }, new[] { "Measurement", C.GetChartDataObject().Measurement },
					new[] { "XAxis", C.GetChartDataObject().XAxis }, new[] { "Granularity", Granularity } }.Select(R => new[] { UINames.GetUIName(R[0]), R[1] }));
			});
	}
}

namespace RG_ChartDetailsIP.Units
{
	public sealed class RG_ChartDetailsIP { }
}
