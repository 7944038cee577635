// Stand-in for the TeeChart charting components (units Chart, TeEngine, Series, TeeProcs): a chart that
// holds its series, titles, walls, legend and zoom, and draws itself with System.Drawing.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using Borland.Vcl;
using TeEngine;

namespace TeEngine
{
	public class TChartLegend
	{
		public bool Visible = true;
	}

	public class TChartTitle
	{
		public readonly TStrings Text = new TStrings();
	}

	public class TChartWall
	{
		public TColor Color;
	}

	public class TChartAxis
	{
		public bool Automatic = true;
		public double Minimum, Maximum;
	}

	public class TChartValueList
	{
		internal readonly List<double> Values = new List<double>();
		public bool DateTime;

		public int Count => Values.Count;

		public double this[int Index] => Values[Index];
	}

	public class TChartSeries
	{
		public string Title = "";
		public TColor SeriesColor;
		public bool Active = true;
		public readonly TChartValueList XValues = new TChartValueList();
		public readonly TChartValueList YValues = new TChartValueList();
		private readonly List<string> FLabels = new List<string>();
		private readonly List<TColor> FColors = new List<TColor>();

		public void Clear()
		{
			XValues.Values.Clear();
			YValues.Values.Clear();
			FLabels.Clear();
			FColors.Clear();
		}

		public void AddXY(double X, double Y) => Add(X, Y, "", SeriesColor);

		public void Add(double Value, string Label, TColor Color) => Add(XValues.Count, Value, Label, Color);

		private void Add(double X, double Y, string Label, TColor Color)
		{
			XValues.Values.Add(X);
			YValues.Values.Add(Y);
			FLabels.Add(Label);
			FColors.Add(Color);
		}

		public string get_XLabel(int Index) => FLabels[Index];

		public TColor get_ValueColor(int Index) => FColors[Index];
	}

	public class TChartSeriesList
	{
		internal readonly List<TChartSeries> Items = new List<TChartSeries>();

		public int Count => Items.Count;

		public TChartSeries get_Items(int Index) => Items[Index];
	}
}

namespace Series
{
	public class TPieSeries : TChartSeries { }
}

namespace Chart
{
	public class TChart
	{
		public int Width = 640, Height = 480;
		public TColor Color = (TColor)0xFFFFFF;
		/// <summary>
		/// View3D and Chart3DPercent are never read when drawing, so this stub always draws a flat
		/// chart, unlike TeeChart, which draws in 3D while View3D is true.
		/// </summary>
		public bool View3D;
		public int Chart3DPercent = 15;
		public readonly TChartLegend Legend = new TChartLegend();
		public readonly TChartTitle Title = new TChartTitle();
		public readonly TChartWall BackWall = new TChartWall { Color = (TColor)0xFFFFFF };
		public readonly TChartWall LeftWall = new TChartWall { Color = (TColor)0xC0C0C0 };
		public readonly TChartWall BottomWall = new TChartWall { Color = (TColor)0xC0C0C0 };
		public readonly TChartAxis BottomAxis = new TChartAxis();
		public readonly TChartSeriesList SeriesList = new TChartSeriesList();
		// The plot rectangle of the last drawing, as TeeChart knows it after a paint.
		public TRect ChartRect;

		public TChartSeries get_Series(int Index) => SeriesList.Items[Index];

		public int SeriesCount() => SeriesList.Count;

		public void AddSeries(TChartSeries ASeries) => SeriesList.Items.Add(ASeries);

		public void FreeAllSeries() => SeriesList.Items.Clear();

		public void UndoZoom() => BottomAxis.Automatic = true;

		// Narrows the bottom axis to the x range under the pixels Left..Right of the plot rectangle.
		public void ZoomRect(TRect Rect)
		{
			// Only the bottom axis is zoomed here, and UndoZoom resets only that axis, unlike
			// TeeChart, which zooms and restores the left axis as well.
			double Min = XMin(), Scale = (XMax() - Min) / Math.Max(1, ChartRect.Right - ChartRect.Left);
			BottomAxis.Minimum = Min + (Rect.Left - ChartRect.Left) * Scale;
			BottomAxis.Maximum = Min + (Rect.Right - ChartRect.Left) * Scale;
			BottomAxis.Automatic = false;
		}

		// There is no window here: painting draws the chart off screen, which lays out ChartRect.
		public void Repaint() => TeeCreateBitmap(Width, Height).Dispose();

		public void Refresh() => Repaint();

		public Bitmap TeeCreateBitmap(int AWidth, int AHeight)
		{
			Bitmap Result = new Bitmap(AWidth, AHeight);
			using (Graphics G = Graphics.FromImage(Result))
				Draw(G, AWidth, AHeight);
			return Result;
		}

		private static Color ToColor(TColor C) => System.Drawing.Color.FromArgb((int)C & 0xFF, ((int)C >> 8) & 0xFF, ((int)C >> 16) & 0xFF);

		private IEnumerable<TChartSeries> ActiveSeries() => SeriesList.Items.Where(S => S.Active);

		private double XMin() => BottomAxis.Automatic ? ActiveSeries().SelectMany(S => S.XValues.Values).DefaultIfEmpty(0).Min() : BottomAxis.Minimum;

		private double XMax() => BottomAxis.Automatic ? ActiveSeries().SelectMany(S => S.XValues.Values).DefaultIfEmpty(1).Max() : BottomAxis.Maximum;

		private void Draw(Graphics G, int W, int H)
		{
			G.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
			G.Clear(ToColor(Color));
			using (Font F = new Font(FontFamily.GenericSansSerif, 10))
			{
				G.DrawString(Title.Text.Text.Trim(), F, Brushes.Black, new RectangleF(0, 4, W, 20), new StringFormat { Alignment = StringAlignment.Center });
				bool IsPie = SeriesList.Count > 0 && SeriesList.Items[0] is Series.TPieSeries;
				List<(string, TColor)> Entries = IsPie
					? Enumerable.Range(0, SeriesList.Items[0].YValues.Count).Select(I => (SeriesList.Items[0].get_XLabel(I), SeriesList.Items[0].get_ValueColor(I))).ToList()
					: SeriesList.Items.Where(S => S.Active).Select(S => (S.Title, S.SeriesColor)).ToList();
				int LegendWidth = Legend.Visible ? 150 : 0;
				ChartRect = new TRect { Left = 40, Top = 30, Right = Math.Max(41, W - LegendWidth - 20), Bottom = Math.Max(31, H - 30) };
				Rectangle Plot = Rectangle.FromLTRB(ChartRect.Left, ChartRect.Top, ChartRect.Right, ChartRect.Bottom);
				if (IsPie)
					DrawPie(G, SeriesList.Items[0], Plot);
				else
					DrawLines(G, Plot);
				for (int I = 0; I < Entries.Count && Legend.Visible; I++)
				{
					using (SolidBrush B = new SolidBrush(ToColor(Entries[I].Item2)))
						G.FillRectangle(B, W - LegendWidth, 30 + 18 * I, 12, 12);
					G.DrawString(Entries[I].Item1, F, Brushes.Black, W - LegendWidth + 16, 28 + 18 * I);
				}
			}
		}

		private static void DrawPie(Graphics G, TChartSeries S, Rectangle Plot)
		{
			double Total = S.YValues.Values.Sum();
			float Start = 0, Size = Math.Min(Plot.Width, Plot.Height);
			for (int I = 0; I < S.YValues.Count && Total > 0; I++)
			{
				float Sweep = (float)(360 * S.YValues[I] / Total);
				using (SolidBrush B = new SolidBrush(ToColor(S.get_ValueColor(I))))
					G.FillPie(B, Plot.Left, Plot.Top, Size, Size, Start, Sweep);
				Start += Sweep;
			}
		}

		private void DrawLines(Graphics G, Rectangle Plot)
		{
			using (SolidBrush B = new SolidBrush(ToColor(BackWall.Color)))
				G.FillRectangle(B, Plot);
			using (Pen P = new Pen(ToColor(LeftWall.Color), 3))
				G.DrawLine(P, Plot.Left, Plot.Top, Plot.Left, Plot.Bottom);
			using (Pen P = new Pen(ToColor(BottomWall.Color), 3))
				G.DrawLine(P, Plot.Left, Plot.Bottom, Plot.Right, Plot.Bottom);
			// The vertical scale here always starts at 0, and this stub draws no axis labels or
			// grid, so XValues.DateTime changes nothing, unlike TeeChart, which labels its axes
			// and shows dates when DateTime is set.
			double MinX = XMin(), MaxX = XMax(), MaxY = ActiveSeries().SelectMany(S => S.YValues.Values).DefaultIfEmpty(1).Max();
			double ScaleX = Plot.Width / Math.Max(MaxX - MinX, 1e-9), ScaleY = Plot.Height / Math.Max(MaxY, 1e-9);
			G.SetClip(Plot);
			foreach (TChartSeries S in ActiveSeries().Where(S => S.XValues.Count > 1))
				using (Pen P = new Pen(ToColor(S.SeriesColor), 2))
					G.DrawLines(P, Enumerable.Range(0, S.XValues.Count).Select(I =>
						new PointF((float)(Plot.Left + (S.XValues[I] - MinX) * ScaleX), (float)(Plot.Bottom - S.YValues[I] * ScaleY))).ToArray());
			G.ResetClip();
		}
	}
}

namespace Chart.Units { public sealed class Chart { } }
namespace TeEngine.Units { public sealed class TeEngine { } }
namespace Series.Units { public sealed class Series { } }
namespace TeeProcs.Units { public sealed class TeeProcs { } }
