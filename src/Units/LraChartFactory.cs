using System.Collections.Generic;
using System.IO;
using System.Linq;
using LraChart;
using LraChartData;
using LRTypes;
using MyIniFiles;

namespace LraChartFactory
{
	// Makes the graphs, and keeps them.
	public class TLra_ChartFactory
	{
		public readonly List<TLra_Chart> Charts = new List<TLra_Chart>();

		// The graph a graph file defines over AResults; ALoadSettings: a saved graph, not a template.
		public TLra_Chart CreateChart(string AGraphFile, LraResult.TLra_Result[] AResults, bool ALoadSettings)
		{
			if (!File.Exists(AGraphFile))
				throw new FileNotFoundException("The graph definition does not exist.", AGraphFile);
			return Add(TLra_Chart.ReadFromFile(new TMyMemIniFile(AGraphFile, false), AResults, ALoadSettings));
		}

		// A graph named AName that merges ACharts.
		public TLra_Chart CreateChart(TLra_ChartType AChartType, TLra_Chart[] ACharts, string AName) =>
			Add(new TLra_Chart(AChartType, new TLra_MergedChartData(ACharts.Select(C => C.GetChartDataObject().Clone()).ToArray()))
			{
				ChartTitle = AName,
				Description = string.Join(", ", ACharts.Select(C => C.ChartTitle))
			});

		private TLra_Chart Add(TLra_Chart AChart)
		{
			if (AChart.GetChartDataObject().Refresh() == TReturnCodes.rcnodata)
				throw new ELra_DataException("The graph " + AChart.ChartTitle + " has no data to show.");
			Charts.Add(AChart);
			return AChart;
		}

		public void Clear() => Charts.Clear();
	}
}

namespace LraChartFactory.Units
{
	public sealed class LraChartFactory { }
}
