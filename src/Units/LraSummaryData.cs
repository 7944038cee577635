/*
 * Builds a scenario summary, either from a summary file or by computing it from a result's
 * samples, and writes it as HTML or back to a file. The constructor reads the title and any saved
 * figures. SetDataSource must be called before Refresh, which replaces Duration and Transactions
 * with figures from the samples. SaveToFile writes the figures in the same '|' format that the
 * constructor parses.
 */
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using LraResult;
using MyIniFiles;

namespace LraSummaryData
{
	using Lra_Functions = Lra_Functions.Units.Lra_Functions;
	using Lra_UINamesMap = Lra_UINamesMap.Units.Lra_UINamesMap;
	using LraReportGen = LraReportGen.Units.LraReportGen;

	public class TTransactionSummary
	{
		public string Name;
		public int Count, Passed, Failed;
		public double Minimum, Average, Maximum;
	}

	// The figures of a scenario: its duration and, per transaction, the count, minimum, average and maximum
	// response time, passed and failed. A summary file ([Summary] Title and the figures) gives the title, and
	// the figures when it holds them: the template, or a workspace whose summary was saved.
	public class TLra_SummaryData
	{
		private readonly TLra_Result m_Result;
		/// <summary>
		/// Stays null until SetDataSource is called. It refers to the result's sample list itself,
		/// not to a copy.
		/// </summary>
		private List<TLra_Sample> m_DataSource;
		public LraChartFactory.TLra_ChartFactory ChartFactory;
		public readonly string Title;
		public double Duration;
		public List<TTransactionSummary> Transactions = new List<TTransactionSummary>();

		public TLra_SummaryData(TLra_Result AResult, string AFileName)
		{
			m_Result = AResult;
			TMyMemIniFile Ini = new TMyMemIniFile(AFileName, false);
			Title = Ini.ReadString("Summary", "Title", "Analysis Summary");
			Duration = Ini.ReadFloat("Summary", "Duration", 0);
			for (int I = 0; I < Ini.ReadInteger("Summary", "Transactions", 0); I++)
			{
				string[] Fields = Ini.ReadString("Summary", "Transaction" + I, "").Split('|');
				// A name may contain '|', so the last six fields are taken as the figures and
				// everything before them is joined back into the name. E.g. "A|B|3|1|2|4|3|0" has
				// 8 fields, so NameFieldCount is 2: the name is "A|B", the count 3, min 1, average
				// 2, max 4, passed 3 and failed 0.
				int NameFieldCount = Fields.Length - 6;
				Transactions.Add(new TTransactionSummary
				{
					Name = string.Join("|", Fields, 0, NameFieldCount), Count = int.Parse(Fields[NameFieldCount]), Minimum = Number(Fields[NameFieldCount + 1]),
					Average = Number(Fields[NameFieldCount + 2]), Maximum = Number(Fields[NameFieldCount + 3]), Passed = int.Parse(Fields[NameFieldCount + 4]),
					Failed = int.Parse(Fields[NameFieldCount + 5])
				});
			}
		}

		/// <summary>
		/// Uses the invariant culture to match the "R" figures that SaveToFile writes.
		/// </summary>
		private static double Number(string S) => double.Parse(S, CultureInfo.InvariantCulture);

		public static string GetTemplateSummaryASCFile(TLra_ResultMgr AResultMgr) => Lra_Functions.GetDatDirectoryPath() + "SummaryTemplate.asc";

		public void SetDataSource() => m_DataSource = m_Result.Samples;

		public void Refresh()
		{
			Duration = m_Result.EndTime.RelativeTime;
			// Produces one entry per transaction name, sorted by name. Passed plus Failed always
			// equals Count.
			Transactions = m_DataSource.GroupBy(S => S.Transaction).OrderBy(G => G.Key).Select(G => new TTransactionSummary
			{
				Name = G.Key, Count = G.Count(), Minimum = G.Min(S => S.ResponseTime), Average = G.Average(S => S.ResponseTime),
				Maximum = G.Max(S => S.ResponseTime), Passed = G.Count(S => S.Passed), Failed = G.Count(S => !S.Passed)
			}).ToList();
		}

		// The figures as HTML: the scenario's (SummaryKey and SummaryValue cells), then the transactions'.
		public string GetHtml()
		{
			// Header labels go through the UI names map, but transaction names do not. The title
			// and the cells of the scenario table are HTML-encoded here.
			string UIName(string AName) => Lra_UINamesMap.GLra_UINamesMap.GetUIName(AName);
			return "<h1>" + WebUtility.HtmlEncode(Title) + "</h1>\n<table class=\"Summary\">\n"
				+ string.Concat(new[] { ("Result", m_Result.ResultName), ("Duration", Lra_Functions.FormatNumber(Duration)) }.Select(P =>
					$"<tr><td class=\"SummaryKey\">{WebUtility.HtmlEncode(UIName(P.Item1))}</td><td class=\"SummaryValue\">{WebUtility.HtmlEncode(P.Item2)}</td></tr>\n"))
				+ "</table>\n" + LraReportGen.HtmlTable(new[] { new[] { "Transaction", "Count", "Minimum", "Average", "Maximum", "Passed", "Failed" }.Select(UIName).ToArray() }
					.Concat(Transactions.Select(T => new[] { T.Name, T.Count.ToString(), Lra_Functions.FormatNumber(T.Minimum), Lra_Functions.FormatNumber(T.Average), Lra_Functions.FormatNumber(T.Maximum), T.Passed.ToString(), T.Failed.ToString() })));
		}

		/// <summary>
		/// The page refers to LraSummary.gif by a relative path, so the image must sit beside
		/// AFileName, e.g. copied there by CopyHtmlGifs.
		/// </summary>
		public void WriteToHTML(string AFileName, object AOwner, string ABrowserType, bool AShow) =>
			File.WriteAllText(AFileName, LraReportGen.HtmlPage(Title, ABrowserType, "<img src=\"LraSummary.gif\" alt=\"\">\n" + GetHtml()));

		// ASaveFigures: the figures too, not only the title.
		public void SaveToFile(string AFileName, bool ASaveFigures)
		{
			TMyMemIniFile Ini = new TMyMemIniFile(AFileName, false);
			// Erasing first removes stale Transaction<i> keys from a longer list. Without
			// ASaveFigures only Title remains, and the constructor then reads a duration of 0 and
			// no transactions.
			Ini.EraseSection("Summary");
			Ini.WriteString("Summary", "Title", Title);
			if (ASaveFigures)
			{
				Ini.WriteFloat("Summary", "Duration", Duration);
				Ini.WriteInteger("Summary", "Transactions", Transactions.Count);
				for (int I = 0; I < Transactions.Count; I++)
				{
					TTransactionSummary T = Transactions[I];
					// Round-trip "R" figures let the constructor read back the exact values.
					Ini.WriteString("Summary", "Transaction" + I, string.Join("|", T.Name, T.Count, T.Minimum.ToString("R", CultureInfo.InvariantCulture),
						T.Average.ToString("R", CultureInfo.InvariantCulture), T.Maximum.ToString("R", CultureInfo.InvariantCulture), T.Passed, T.Failed));
				}
			}
			Ini.UpdateFile();
		}

		// Copies the pictures the HTML page shows (the .gif files of the dat folder) into ADirectory.
		public void CopyHtmlGifs(string ADirectory)
		{
			// Existing files are overwritten. ADirectory should have no trailing separator,
			// because one is added here.
			foreach (string Gif in Directory.GetFiles(Lra_Functions.GetDatDirectoryPath(), "*.gif"))
				File.Copy(Gif, ADirectory + "\\" + Path.GetFileName(Gif), true);
		}

		public void Free() => Transactions.Clear();
	}
}

namespace LraSummaryData.Units
{
	public sealed class LraSummaryData { }
}
