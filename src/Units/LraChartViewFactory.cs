/*
 * Turns a graph file, a template name or a set of graphs into a view. Each request goes through
 * the shared chart factory, which reads the graph, refreshes its data and keeps it; CreateView
 * then picks the form by chart type. A graph whose refresh finds no data throws ELra_DataException
 * before any view is made.
 */
using LraChart;
using LraResult;
using LRTypes;
using LRView;

namespace LraChartViewFactory
{
	// Makes the views of the graphs its chart factory makes.
	public class TLra_ChartViewFactory
	{
		public readonly LraChartFactory.TLra_ChartFactory ChartFactory = new LraChartFactory.TLra_ChartFactory();

		// The graph of the template <dat folder><ATemplateName><GRAPH_EXTENSION>.
		public TLra_TabView CreateChartViewFromTemplate(string ATemplateName, TLra_Result[] AResults) =>
			CreateView(ChartFactory.CreateChart(Lra_Functions.Units.Lra_Functions.GetDatDirectoryPath() + ATemplateName + LraConstants.Units.LraConstants.GRAPH_EXTENSION, AResults, false));

		public TLra_TabView CreateChartView(string AGraphFile, TLra_Result[] AResults, bool ALoadSettings) =>
			CreateView(ChartFactory.CreateChart(AGraphFile, AResults, ALoadSettings));

		public TLra_TabView CreateChartView(TLra_ChartType AChartType, TLra_Chart[] ACharts, string AName) =>
			CreateView(ChartFactory.CreateChart(AChartType, ACharts, AName));

		/// <summary>
		/// Only ctSingleGraph gets the single-graph form; every merged kind gets the overlay form,
		/// which shows the series of each graph it merges.
		/// </summary>
		private static TLra_TabView CreateView(TLra_Chart AChart) => AChart.GetChartType() == TLra_ChartType.ctSingleGraph
			? new LraSingleChartFrm.TLra_SingleChartForm(AChart)
			: new LraOverlayForm.TLra_OverlayChartForm(AChart);

		/// <summary>
		/// Empties the factory's list of graphs, while views already made keep their documents.
		/// </summary>
		public void Free() => ChartFactory.Clear();
	}
}

namespace LraChartViewFactory.Units
{
	public sealed class LraChartViewFactory { }
}
