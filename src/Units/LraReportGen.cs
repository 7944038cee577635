using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using LraChartData;
using LRView;
using ValuesData;

namespace LraReportGen
{
	using SysUtils = Borland.Vcl.Units.SysUtils;
	using Lra_UINamesMap = Lra_UINamesMap.Units.Lra_UINamesMap;

	public enum TReportType { GRA }

	// A graph of a report.
	public class TLra_ReportGenObj
	{
		public readonly TLra_TabView TabView;

		public TLra_ReportGenObj(TLra_TabView ATabView)
		{
			TabView = ATabView;
		}

		// Writes the graph's data as a spreadsheet (tab-separated text): a header row, then a row per x value
		// (or slice) with a column per measurement.
		public void CreateSpreadSheet(string AFileName)
		{
			TLra_ChartData Data = TabView.GetChartDocument().GetChartDataObject();
			// Series from all series infos, flattened in order; the sheet's columns follow this
			// order.
			List<TLra_Values> Series = Data.SeriesInfoArray.SelectMany(Info => Enumerable.Range(0, Info.GetSeriesCount()).Select(Info.GetSeries)).ToList();
			// Labelled series are keyed by label, the others by x in invariant culture (x 2.5
			// gives "2.5"), so equal x values of different series share a row. XValues must be at
			// least as long as YValues.
			string Key(TLra_Values AValues, int AIndex) => AValues.Labels.Count > 0 ? AValues.Labels[AIndex] : AValues.XValues[AIndex].ToString(CultureInfo.InvariantCulture);
			// A series holding the same label or x value twice makes ToDictionary throw.
			List<Dictionary<string, double>> Columns = Series.Select(S => Enumerable.Range(0, S.YValues.Count).ToDictionary(I => Key(S, I), I => S.YValues[I])).ToList();
			IEnumerable<string> Rows = Columns.SelectMany(C => C.Keys).Distinct();
			// Numeric order only when no series has labels; "10" would sort before "9" as text.
			// Otherwise rows keep first-seen order.
			if (Series.All(S => S.Labels.Count == 0))
				Rows = Rows.OrderBy(R => double.Parse(R, CultureInfo.InvariantCulture));
			// A "Time" x axis is headed with the time dimension's UI name.
			string XName = Lra_UINamesMap.GLra_UINamesMap.GetUIName(Data.XAxis == "Time" ? LraConstants.Units.LraConstants.TIME_DIM_NAME : Data.XAxis);
			File.WriteAllLines(AFileName, new[] { string.Join("\t", new[] { XName }.Concat(Series.Select(S => S.Title))) }
				.Concat(Rows.Select(R => string.Join("\t", new[] { R }.Concat(Columns.Select(C => C.TryGetValue(R, out double V) ? V.ToString(CultureInfo.InvariantCulture) : ""))))));
		}
	}

	// An HTML report of graphs: the session's summary, then each graph's title, description, picture and legend.
	public class TLra_ReportGen
	{
		private readonly List<TLra_ReportGenObj> m_ReportGenObjs = new List<TLra_ReportGenObj>();
		private LraSummaryData.TLra_SummaryData m_SummaryDoc;

		public void AddReportGenObj(TLra_ReportGenObj AReportGenObj) => m_ReportGenObjs.Add(AReportGenObj);

		public TLra_ReportGenObj GetReportGenObj(int AIndex) => m_ReportGenObjs[AIndex];

		public void SetSummaryDoc(LraSummaryData.TLra_SummaryData ASummaryDoc) => m_SummaryDoc = ASummaryDoc;

		// Writes the report at AReportPath, and each graph's picture beside it as <report name>_Graph<i>.png;
		// a view without a document (its report disposed) has no graph to show.
		public void CreateReport(TReportType AReportType, string AReportPath, bool AShow, string ABrowserType)
		{
			// The pictures go in the report's folder and are named from its file name:
			// "C:\Out\Run.html" gives "C:\Out\Run_Graph0.png".
			string Dir = SysUtils.ExtractFilePath(AReportPath), Name = Path.GetFileNameWithoutExtension(SysUtils.ExtractFileName(AReportPath));
			// With no summary set, the body starts empty.
			StringBuilder Body = new StringBuilder(m_SummaryDoc?.GetHtml() ?? "");
			for (int I = 0; I < m_ReportGenObjs.Count; I++)
			{
				TLra_TabView View = m_ReportGenObjs[I].TabView;
				if (!View.HasChartDocument())
					continue;
				string Picture = Name + "_Graph" + I + ".png";
				JPEGWorkarounds.TTypedImage Image = View.GetImgAsPNG(-1, -1);
				// The image is freed even when saving it throws.
				try
				{
					Image.SaveToFile(Dir + Picture, System.Drawing.Imaging.ImageFormat.Png);
				}
				finally
				{
					Image.Free();
				}
				// The picture's src is relative, so it shows only while it stays beside the
				// report.
				Body.Append($"<h2>{WebUtility.HtmlEncode(View.GetTabTitle())}</h2>\n<p>{WebUtility.HtmlEncode(View.GetTabDescription())}</p>\n<img src=\"{Picture}\" alt=\"\">\n")
					.Append(Units.LraReportGen.LegendTable(View.GetChartDocument().GetChartDataObject().GetLegendArr(true, -1)));
			}
			File.WriteAllText(AReportPath, Units.LraReportGen.HtmlPage("Analysis Report", ABrowserType, Body.ToString()));
		}

		// Sets the value shown for AKeyName in the summary of a report; returns whether the key is there.
		public static object UpdateHtmlReportSummary(string AHtmlFile, string AKeyName, string AKeyValue)
		{
			// Matches the cells GetHtml writes, with the key encoded as GetHtml encodes it. The
			// lazy .*? stops at the first </td>.
			Regex Row = new Regex("(<td class=\"SummaryKey\">" + Regex.Escape(WebUtility.HtmlEncode(AKeyName)) + "</td><td class=\"SummaryValue\">).*?(</td>)");
			string Html = File.ReadAllText(AHtmlFile);
			if (!Row.IsMatch(Html))
				return false;
			// Only the first matching row is changed.
			File.WriteAllText(AHtmlFile, Row.Replace(Html, M => M.Groups[1].Value + WebUtility.HtmlEncode(AKeyValue) + M.Groups[2].Value, 1));
			return true;
		}

		public void Free() => m_ReportGenObjs.Clear();
	}
}

namespace LraReportGen.Units
{
	public sealed class LraReportGen
	{
		public static string HtmlPage(string ATitle, string ABrowserType, string ABody) =>
			$"<html>\n<head>\n<meta name=\"Browser\" content=\"{ABrowserType}\">\n<title>{WebUtility.HtmlEncode(ATitle)}</title>\n</head>\n<body>\n{ABody}</body>\n</html>\n";

		/// <summary>
		/// Each cell is HTML-encoded here, so callers pass plain text.
		/// </summary>
		public static string HtmlTable(IEnumerable<string[]> ARows) =>
			"<table border=\"1\">\n" + string.Concat(ARows.Select(R => "<tr>" + string.Concat(R.Select(C => "<td>" + WebUtility.HtmlEncode(C) + "</td>")) + "</tr>\n")) + "</table>\n";

		// A legend (GetLegendArr's rows): its first column, a colour ($00BBGGRR), shown as that colour.
		public static string LegendTable(string[][] ARows) =>
			"<table border=\"1\">\n" + string.Concat(ARows.Select((R, I) => "<tr>"
				+ (I == 0 ? "<td>" + WebUtility.HtmlEncode(R[0]) + "</td>" : $"<td style=\"background-color:#{int.Parse(R[0]) & 0xFF:X2}{(int.Parse(R[0]) >> 8) & 0xFF:X2}{(int.Parse(R[0]) >> 16) & 0xFF:X2}\"></td>")
				+ string.Concat(R.Skip(1).Select(C => "<td>" + WebUtility.HtmlEncode(C) + "</td>")) + "</tr>\n")) + "</table>\n";
	}
}
