using LraChart;
using LraSeries;

namespace LraOverlayForm
{
	// The view of a merged graph: the series of every graph it merges.
	public class TLra_OverlayChartForm : LraChartForm.TLra_ChartForm
	{
		public TLra_OverlayChartForm(TLra_Chart ADocument) : base(ADocument) { }

		public TLra_SeriesInfo[] GetTheSeriesInfoArray() => m_Document.GetChartDataObject().SeriesInfoArray;
	}
}

namespace LraOverlayForm.Units
{
	public sealed class LraOverlayForm { }
}
