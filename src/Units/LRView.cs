using System.Collections.Generic;
using System.Drawing;
using Borland.Vcl;
using Chart;
using JPEGWorkarounds;
using LraChart;
using LraSeries;
using TeEngine;

namespace LRView
{
	// A view of a graph: its document, the chart that shows it and the user's notes on it.
	public class TLra_TabView
	{
		protected TLra_Chart m_Document;
		protected TChart m_MainChart;
		private TStringList m_UserNotes = new TStringList();

		public bool HasChartDocument() => m_Document != null;

		public TLra_Chart GetChartDocument() => m_Document;

		public bool HasMainChart() => m_MainChart != null;

		public TChart GetMainChart() => m_MainChart;

		/// <summary>
		/// Both read the document, so they need one; after Free they fail.
		/// </summary>
		public string GetTabTitle() => m_Document.ChartTitle;

		public string GetTabDescription() => m_Document.Description;

		public TStringList GetTabUserNotes() => m_UserNotes;

		public void SetTabUserNotes(TStringList ANotes) => m_UserNotes = ANotes;

		// AChart drawn at AWidth x AHeight, or at its own size for -1 (or 0).
		private Bitmap Draw(TChart AChart, int AWidth, int AHeight) =>
			AChart.TeeCreateBitmap(AWidth > 0 ? AWidth : AChart.Width, AHeight > 0 ? AHeight : AChart.Height);

		public TTypedImage GetImgAsJPEG(int AWidth, int AHeight) => new TTypedImage(Draw(m_MainChart, AWidth, AHeight));

		public TTypedImage GetImgAsPNG(int AWidth, int AHeight) => new TTypedImage(Draw(m_MainChart, AWidth, AHeight));

		/// <summary>
		/// A null AChart draws the main chart.
		/// </summary>
		public TBitmap GetImgAsBitMap(TChart AChart, int AWidth, int AHeight) => new TBitmap { Bitmap = Draw(AChart ?? m_MainChart, AWidth, AHeight) };

		// Shows the document's data again: its series are put into the main chart anew, each series keeping
		// whether it was shown.
		public void Refresh()
		{
			m_Document.CopyColumnsToSeriesInfos();
			// Shown state is saved by series title before the series are freed; series sharing a
			// title share one entry, and the last one wins.
			Dictionary<string, bool> Shown = new Dictionary<string, bool>();
			for (int I = 0; I < m_MainChart.SeriesCount(); I++)
				Shown[m_MainChart.get_Series(I).Title] = m_MainChart.get_Series(I).Active;
			m_MainChart.FreeAllSeries();
			foreach (TLra_SeriesInfo Info in m_Document.GetChartDataObject().SeriesInfoArray)
				for (int I = 0; I < Info.GetSeriesCount(); I++)
				{
					// A series with labels is shown as a pie.
					TChartSeries Series = Info.GetSeries(I).Labels.Count > 0 ? new Series.TPieSeries() : new TChartSeries();
					Info.GetSeries(I).ValuesToChartSeries(Info, Series);
					// A series whose title was not in the chart before starts out shown.
					Series.Active = !Shown.TryGetValue(Series.Title, out bool Active) || Active;
					m_MainChart.AddSeries(Series);
				}
		}

		/// <summary>
		/// Only drops the references to the chart and document, so nothing else here may be used
		/// afterwards.
		/// </summary>
		public void Free()
		{
			m_MainChart = null;
			m_Document = null;
		}
	}

	public class TLra_ChartView : TLra_TabView
	{
		public TLra_Document GetDocument() => m_Document;
	}
}

namespace LRView.Units
{
	public sealed class LRView { }
}
