/*
 * Holds a graph's series and builds the graph's legend rows from them. Each TSeriesItem pairs a
 * series' values with a scale that starts at 1, and SetScaleForSeries changes that scale in place.
 * CreateLegendMatrix rebuilds LegendMatrix from scratch on each call. A series with labels gives
 * one row per label, coloured by its palette position; any other series gives one row over all of
 * its Y values.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using ValuesData;

namespace LraSeries
{
	using Lra_Functions = Lra_Functions.Units.Lra_Functions;

	public struct TScaleStruct
	{
		public double Scale;
	}

	public class TSeriesItem
	{
		public TLra_Values Values;
		public TScaleStruct SeriesScale = new TScaleStruct { Scale = 1 };
	}

	public class TSeriesList
	{
		public readonly List<TSeriesItem> Items = new List<TSeriesItem>();

		public TSeriesItem get_Items(int AIndex) => Items[AIndex];
	}

	// The series of one graph's data, with the x axis they share and their legend.
	public class TLra_SeriesInfo
	{
		public double MaxOriginXVal;
		public bool HasContinuousAxis, HasTimeBasedXAxis;
		public readonly TSeriesList SeriesList = new TSeriesList();
		public List<string[]> LegendMatrix = new List<string[]>();

		public int GetSeriesCount() => SeriesList.Items.Count;

		public TLra_Values GetSeries(int AIndex) => SeriesList.Items[AIndex].Values;

		/// <summary>
		/// TScaleStruct is a struct, but SeriesScale is a field of the class TSeriesItem, so this
		/// assignment changes the stored item itself rather than a copy.
		/// </summary>
		public void SetScaleForSeries(int AIndex, double AScale) => SeriesList.Items[AIndex].SeriesScale.Scale = AScale;

		// One row per measurement (a series, or a slice of a pie): colour ($00BBGGRR), name, minimum, average, maximum.
		public void CreateLegendMatrix()
		{
			LegendMatrix = new List<string[]>();
			foreach (TLra_Values Values in SeriesList.Items.Select(Item => Item.Values))
				if (Values.Labels.Count > 0)
					LegendMatrix.AddRange(Values.Labels.Select((Label, I) => Row(TLra_Values.GetPaletteColor(I), Label, new[] { Values.YValues[I] })));
				else
					LegendMatrix.Add(Row(Values.Color, Values.Title, Values.YValues));
		}

		/// <summary>
		/// Values {2, 4, 9} give the texts 2, 5 and 9. An empty list gives 0 for each figure
		/// instead of throwing.
		/// </summary>
		private static string[] Row(Borland.Vcl.TColor AColor, string AName, IList<double> AValues) => new[]
		{
			((int)AColor).ToString(CultureInfo.InvariantCulture), AName,
			Lra_Functions.FormatNumber(AValues.DefaultIfEmpty(0).Min()), Lra_Functions.FormatNumber(AValues.DefaultIfEmpty(0).Average()), Lra_Functions.FormatNumber(AValues.DefaultIfEmpty(0).Max())
		};
	}
}

namespace LraSeries.Units
{
	public sealed class LraSeries { }
}
