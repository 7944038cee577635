/*
 * Gives the view of a single-definition graph the first series info of its data.
 */
using LraChart;
using LraSeries;

namespace LraSingleChartFrm
{
	// The view of a graph of one definition.
	public class TLra_SingleChartForm : LraChartForm.TLra_ChartForm
	{
		public readonly TLra_SeriesInfo m_SeriesInfo;

		public TLra_SingleChartForm(TLra_Chart ADocument) : base(ADocument)
		{
			// Read after the base constructor has run its Refresh.
			m_SeriesInfo = ADocument.GetChartDataObject().SeriesInfoArray[0];
		}
	}
}

namespace LraSingleChartFrm.Units
{
	public sealed class LraSingleChartFrm { }
}
