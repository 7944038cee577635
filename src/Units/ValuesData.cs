using System.Collections.Generic;
using Borland.Vcl;
using LraSeries;
using TeEngine;

namespace ValuesData
{
	// The points of one measurement: (x, y) pairs, or y values labelled by Labels for a pie's slices.
	public class TLra_Values
	{
		/// <summary>
		/// Stored as TColor values, like Color.
		/// </summary>
		private static readonly int[] Palette = { 0x0000FF, 0x008000, 0xFF0000, 0x00A5FF, 0x800080, 0x808000, 0x2A2AA5, 0xFF00FF };

		public string Title = "";
		public TColor Color;
		public readonly List<double> XValues = new List<double>();
		public readonly List<double> YValues = new List<double>();
		public readonly List<string> Labels = new List<string>();

		/// <summary>
		/// The index wraps, so slice 8 reuses slice 0's colour.
		/// </summary>
		public static TColor GetPaletteColor(int AIndex) => (TColor)Palette[AIndex % Palette.Length];

		// Fills AChartSeries with the points, each y multiplied by the scale ASeriesInfo gives this series.
		public void ValuesToChartSeries(TLra_SeriesInfo ASeriesInfo, TChartSeries AChartSeries)
		{
			// This series must be in ASeriesInfo's list; Find gives null otherwise.
			double Scale = ASeriesInfo.SeriesList.Items.Find(Item => Item.Values == this).SeriesScale.Scale;
			AChartSeries.Clear();
			AChartSeries.Title = Title;
			AChartSeries.SeriesColor = Color;
			AChartSeries.XValues.DateTime = ASeriesInfo.HasTimeBasedXAxis;
			for (int I = 0; I < YValues.Count; I++)
				if (Labels.Count > 0)
					AChartSeries.Add(YValues[I] * Scale, Labels[I], GetPaletteColor(I));
				else
					AChartSeries.AddXY(XValues[I], YValues[I] * Scale);
		}
	}
}

namespace ValuesData.Units
{
	public sealed class ValuesData { }
}
