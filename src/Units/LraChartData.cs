using System;
using System.Collections.Generic;
using System.Linq;
using dimension;
using filterdata;
using graphmetadatainfo;
using groupbydata;
using LraResult;
using LraSeries;
using LRTypes;
using MyIniFiles;
using ValuesData;

namespace LraChartData
{
	using LraConstants = LraConstants.Units.LraConstants;
	using Lra_UINamesMap = Lra_UINamesMap.Units.Lra_UINamesMap;

	// The data of a graph: the samples of its results inside its filter, grouped as its definition says.
	// Measurement: ResponseTime (average), Count, or RunningVusers (distinct Vusers). XAxis: Time (groups of
	// the granularity's size, a series per transaction) or Transaction (one series, a value per transaction,
	// shown as the slices of a pie when Series is Pie).
	public class TLra_ChartData
	{
		/// <summary>
		/// Shared with clones and merged graphs; all refreshes read samples from these results.
		/// </summary>
		internal readonly TLra_Result[] m_Results;
		public string Measurement = "", XAxis = "Time";
		public bool IsPie;
		private readonly TLra_GranularityData m_Granularity = new TLra_GranularityData();
		protected readonly TLra_FilterData m_Filter = new TLra_FilterData();
		private readonly TLra_DimensionMetaDataInfo m_DimensionInfo = new TLra_DimensionMetaDataInfo();
		private string m_CustomData = "";
		internal List<TLra_Values> m_Columns = new List<TLra_Values>();
		public TLra_SeriesInfo[] SeriesInfoArray;
		public bool NoData;

		public TLra_ChartData(TLra_Result[] AResults)
		{
			m_Results = AResults;
			TLra_Dimension TimeDimension = new TLra_Dimension { Name = LraConstants.TIME_DIM_NAME };
			// The time dimension spans 0 to the latest end time among the results.
			TimeDimension.AddDimensionValue(new TRangePair { min = 0, max = AResults.Max(R => R.EndTime.RelativeTime) });
			m_DimensionInfo.Dimensions.Add(TimeDimension);
		}

		// Reads the definition of a graph from the [<APrefix>Graph Definitions] of a graph file; a merged
		// graph's has Sources=<n> and the definitions of the graphs it merges under the prefixes Source<i>.
		// ALoadSettings reads what is saved with a graph, not with a template: its custom data.
		public static TLra_ChartData ReadFromFile(TMyMemIniFile AIni, string APrefix, TLra_Result[] AResults, bool ALoadSettings)
		{
			string Section = APrefix + "Graph Definitions";
			// Sources above 0 makes a merged graph. Each source is read with its settings and a
			// prefix ending in a space. For example, prefix "" and Sources=2 read "Source0 Graph
			// Definitions" and "Source1 Graph Definitions", and a source nested in source 0 gets
			// "Source0 Source1 Graph Definitions".
			int Sources = AIni.ReadInteger(Section, "Sources", 0);
			TLra_ChartData Result = Sources > 0
				? new TLra_MergedChartData(Enumerable.Range(0, Sources).Select(I => ReadFromFile(AIni, APrefix + "Source" + I + " ", AResults, true)).ToArray())
				: new TLra_ChartData(AResults)
				{
					Measurement = AIni.ReadString(Section, "Measurement", ""),
					XAxis = AIni.ReadString(Section, "XAxis", "Time"),
					IsPie = AIni.ReadString(Section, "Series", "Line") == "Pie"
				};
			if (ALoadSettings)
				Result.m_CustomData = AIni.ReadString(Section, "CustomData", "");
			// Only a time graph that is not merged gets a granularity. The default comes from the
			// first result's manager, so AResults must not be empty, and that result's Father must
			// be a TLra_ResultMgr or the cast throws.
			if (Sources == 0 && Result.XAxis == "Time")
				Result.m_Granularity.AddGranularityItem(LraConstants.TIME_DIM_NAME,
					AIni.ReadString(Section, "Granularity", ((TLra_ResultMgr)AResults[0].Father).FlowSettings.DefaultGranularity.ToString()),
					(TTimeScaleType)AIni.ReadInteger(Section, "TimeScale", (int)TTimeScaleType.tstseconds));
			return Result;
		}

		public virtual void SaveToFile(TMyMemIniFile AIni, string APrefix)
		{
			string Section = APrefix + "Graph Definitions";
			AIni.WriteString(Section, "Measurement", Measurement);
			AIni.WriteString(Section, "XAxis", XAxis);
			AIni.WriteString(Section, "Series", IsPie ? "Pie" : "Line");
			AIni.WriteString(Section, "CustomData", m_CustomData);
			// Without a granularity item, no Granularity or TimeScale is written, and reading the
			// file back uses the defaults. Only item 0 is saved.
			if (m_Granularity.GranularityItemsCount == 0)
				return;
			string GroupByName = "", Granularity = "";
			TTimeScaleType TimeScale = TTimeScaleType.tstnone;
			m_Granularity.GetGranularityItem(0, ref GroupByName, ref Granularity, ref TimeScale);
			AIni.WriteString(Section, "Granularity", Granularity);
			AIni.WriteInteger(Section, "TimeScale", (int)TimeScale);
		}

		public TLra_ChartData Clone()
		{
			// Cloning goes through an in-memory ini file, so the clone gets only what SaveToFile
			// writes. The filter and series infos are not copied; custom data is, because settings
			// are loaded.
			TMyMemIniFile Definition = new TMyMemIniFile("", false);
			SaveToFile(Definition, "");
			return ReadFromFile(Definition, "", m_Results, true);
		}

		private static string UIName(string AName) => Lra_UINamesMap.GLra_UINamesMap.GetUIName(AName);

		// Groups the samples again; rcnodata when nothing is left to show, rcgraphvalid when the data is as it was.
		public virtual TReturnCodes Refresh()
		{
			List<TLra_Values> OldColumns = m_Columns;
			// An unknown Measurement leaves Aggregate null. No samples are then grouped, the
			// columns stay empty and Refresh answers rcnodata.
			Func<IEnumerable<TLra_Sample>, double> Aggregate =
				Measurement == "ResponseTime" ? S => S.Average(Sample => Sample.ResponseTime)
				: Measurement == "Count" ? S => S.Count()
				: Measurement == "RunningVusers" ? S => S.Select(Sample => Sample.Vuser).Distinct().Count()
				: null;
			// Only samples inside the time filter count. RunningVusers puts all samples in one
			// group titled with the measurement's UI name; otherwise there is a group per
			// transaction. Ordering by key keeps the column order stable, which the comparison in
			// RefreshResult relies on.
			List<IGrouping<string, TLra_Sample>> Series = (Aggregate == null ? new TLra_Sample[0] : m_Results.SelectMany(R => R.Samples))
				.Where(S => m_Filter.Accepts(LraConstants.TIME_DIM_NAME, S.Time))
				.GroupBy(S => Measurement == "RunningVusers" ? UIName(Measurement) : S.Transaction).OrderBy(G => G.Key).ToList();
			m_Columns = new List<TLra_Values>();
			// Any XAxis other than Transaction or Time gives no columns.
			if (XAxis == "Transaction" && Series.Count > 0)
			{
				TLra_Values Column = new TLra_Values { Title = UIName(Measurement) };
				// A line series uses the transaction's position as its x value; a pie uses its
				// name as a label instead.
				for (int I = 0; I < Series.Count; I++)
				{
					Column.YValues.Add(Aggregate(Series[I]));
					if (IsPie)
						Column.Labels.Add(Series[I].Key);
					else
						Column.XValues.Add(I);
				}
				m_Columns.Add(Column);
			}
			else if (XAxis == "Time")
			{
				double Granularity = m_Granularity.GetGranularitySeconds();
				foreach (IGrouping<string, TLra_Sample> Samples in Series)
				{
					TLra_Values Column = new TLra_Values { Title = Samples.Key };
					// Samples go into buckets of the granularity's length, and each bucket's x
					// value is where it starts. For example, with 5 s a sample at 12.3 s falls in
					// bucket floor(12.3/5)=2, shown at x=10.
					foreach (IGrouping<long, TLra_Sample> Group in Samples.GroupBy(S => (long)Math.Floor(S.Time / Granularity)).OrderBy(G => G.Key))
					{
						Column.XValues.Add(Group.Key * Granularity);
						Column.YValues.Add(Aggregate(Group));
					}
					m_Columns.Add(Column);
				}
			}
			return RefreshResult(OldColumns);
		}

		// What a refresh that found m_Columns in place of AOldColumns answers; sets NoData.
		protected TReturnCodes RefreshResult(List<TLra_Values> AOldColumns)
		{
			NoData = m_Columns.Count == 0;
			// Same only when there are as many columns and each pair matches, in order, in title,
			// x values, y values and labels, compared exactly.
			bool Same = AOldColumns.Count == m_Columns.Count && AOldColumns.Zip(m_Columns, (X, Y) => X.Title == Y.Title
				&& X.XValues.SequenceEqual(Y.XValues) && X.YValues.SequenceEqual(Y.YValues) && X.Labels.SequenceEqual(Y.Labels)).All(S => S);
			// No data wins over unchanged: an empty result answers rcnodata even if it was empty
			// before.
			return NoData ? TReturnCodes.rcnodata : Same ? TReturnCodes.rcgraphvalid : TReturnCodes.rcgraphchanged;
		}

		// Puts the grouped data into the series info, each series coloured from AFirstColor on and keeping
		// the scale it had; returns the next colour.
		internal virtual int CopyColumnsToSeriesInfos(int AFirstColor)
		{
			// The first series info is reused when there is one, so its items' scales can be kept
			// by title; new titles get scale 1. Each column takes the next palette colour. For
			// example, AFirstColor 0 and three columns use colours 0, 1 and 2 and return 3.
			TLra_SeriesInfo Info = SeriesInfoArray?[0] ?? new TLra_SeriesInfo();
			List<TSeriesItem> OldItems = new List<TSeriesItem>(Info.SeriesList.Items);
			Info.SeriesList.Items.Clear();
			foreach (TLra_Values Column in m_Columns)
			{
				Column.Color = TLra_Values.GetPaletteColor(AFirstColor++);
				Info.SeriesList.Items.Add(new TSeriesItem { Values = Column, SeriesScale = OldItems.Find(Item => Item.Values.Title == Column.Title)?.SeriesScale ?? new TScaleStruct { Scale = 1 } });
			}
			Info.HasTimeBasedXAxis = Info.HasContinuousAxis = XAxis == "Time";
			// With no columns the maximum x is 0.
			Info.MaxOriginXVal = m_Columns.SelectMany(C => C.XValues).DefaultIfEmpty(0).Max();
			SeriesInfoArray = new[] { Info };
			return AFirstColor;
		}

		public TLra_ChartData GetDataObject() => this;

		public TLra_SeriesInfo get_SeriesInfo(int AIndex) => SeriesInfoArray != null && AIndex < SeriesInfoArray.Length ? SeriesInfoArray[AIndex] : null;

		public TLra_GranularityData GetGranularityObject() => m_Granularity;

		public object GetDimensionInfo() => m_DimensionInfo;

		public void ApplyGranularityChange() => Refresh();

		// Reads the data again from the results, whose samples come from the session's database.
		public void SetDataBaseName() => Refresh();

		public object GetFilterObject() => m_Filter;

		public void SetGraphDefaults(bool AClearFilter)
		{
			if (AClearFilter)
				m_Filter.Free();
		}

		public void ApplyExternalFilter(TLra_FilterData AFilter) => m_Filter.Assign(AFilter);

		public string GetCustomData() => m_CustomData;

		public void SetCustomData(string ACustomData) => m_CustomData = ACustomData;

		// The legend: a header row when AWithHeader, then the rows of the series info ASeriesInfoIndex (-1: all).
		public string[][] GetLegendArr(bool AWithHeader, int ASeriesInfoIndex)
		{
			List<string[]> Rows = new List<string[]>();
			if (AWithHeader)
				Rows.Add(new[] { "Color", "Measurement", "Minimum", "Average", "Maximum" }.Select(UIName).ToArray());
			// Without series infos, only the header, if asked for, is returned.
			for (int I = 0; I < (SeriesInfoArray?.Length ?? 0); I++)
				if (ASeriesInfoIndex == -1 || ASeriesInfoIndex == I)
					Rows.AddRange(SeriesInfoArray[I].LegendMatrix);
			return Rows.ToArray();
		}
	}

	// The data of a merged graph: copies of the data of the graphs it merges.
	public class TLra_MergedChartData : TLra_ChartData
	{
		private readonly TLra_ChartData[] m_Sources;

		/// <summary>
		/// ASources must not be empty; the merged graph's results are its first source's.
		/// </summary>
		public TLra_MergedChartData(TLra_ChartData[] ASources) : base(ASources[0].m_Results)
		{
			m_Sources = ASources;
		}

		public override void SaveToFile(TMyMemIniFile AIni, string APrefix)
		{
			// The merged graph's own settings are written too, and the Sources key makes
			// ReadFromFile read it back as merged.
			base.SaveToFile(AIni, APrefix);
			AIni.WriteInteger(APrefix + "Graph Definitions", "Sources", m_Sources.Length);
			for (int I = 0; I < m_Sources.Length; I++)
				m_Sources[I].SaveToFile(AIni, APrefix + "Source" + I + " ");
		}

		// Refreshes each source inside the merged graph's filter; the merged graph's columns are theirs, one after another.
		public override TReturnCodes Refresh()
		{
			List<TLra_Values> OldColumns = m_Columns;
			foreach (TLra_ChartData Source in m_Sources)
			{
				// The merged graph's filter replaces each source's filter on every refresh.
				Source.ApplyExternalFilter(m_Filter);
				Source.Refresh();
			}
			// Columns follow the source order, each source's columns in its own order.
			m_Columns = m_Sources.SelectMany(S => S.m_Columns).ToList();
			return RefreshResult(OldColumns);
		}

		internal override int CopyColumnsToSeriesInfos(int AFirstColor)
		{
			// Colours carry on from one source to the next. For example, a first source with 2
			// columns from 0 uses 0 and 1, and the second starts at 2.
			foreach (TLra_ChartData Source in m_Sources)
				AFirstColor = Source.CopyColumnsToSeriesInfos(AFirstColor);
			// Each source's CopyColumnsToSeriesInfos has just set its SeriesInfoArray, so none is
			// null here.
			SeriesInfoArray = m_Sources.SelectMany(S => S.SeriesInfoArray).ToArray();
			return AFirstColor;
		}
	}
}

namespace LraChartData.Units
{
	public sealed class LraChartData { }
}
