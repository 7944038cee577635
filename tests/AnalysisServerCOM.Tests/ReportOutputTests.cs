/*
 * Checks the report output of the analysis server: an HTML report built from the summary data and
 * the graph reports, an in-place edit of that report's summary table, and tab-separated .xls
 * exports of one graph or of every graph. Each test opens a TestSession with a result imported
 * from generated samples, creates graph reports from named templates, and then reads back the
 * files the server wrote.
 */
using System.IO;
using System.Linq;
using AnalysisServerCOM_TLB;
using Xunit;

namespace AnalysisServerCOM.Tests
{
	using COMstrings = COMstrings.Units.COMstrings;

	public class ReportOutputTests
	{
		[Fact]
		public void CreateHtmlReportWritesTheSummaryAndEachGraph()
		{
			using (TestSession S = new TestSession())
			{
				string ReportFile = S.Folder + @"\Report.html";
				S.Analysis.NewSession(S.SessionPath);
				// With no result, summary data or graph in the session, this call must leave no
				// report file behind.
				S.Analysis.CreateHtmlReport(ReportFile, 0);
				Assert.False(File.Exists(ReportFile));
				// Both u1 and u2 have samples in every 10 s step of StandardSamples, so each
				// column of the Running Vusers legend row expected below is 2.
				S.CreateReport((ILra_Result)S.Results.AddLra_Result(S.MakeResult("Run1", TestSession.StandardSamples())), "RunningVusers");
				// The summary data is built before the report is written, which lets the report's
				// summary table show the duration: the last sample, the failing Search at 93 s,
				// takes 6 s, so the duration is 93 + 6 = 99.
				S.Analysis.CreateSummaryData();
				S.Analysis.CreateHtmlReport(ReportFile, 1);
				string Html = File.ReadAllText(ReportFile);
				Assert.Contains("<meta name=\"Browser\" content=\"NC\">", Html);
				Assert.Contains("<td class=\"SummaryKey\">Duration (seconds)</td><td class=\"SummaryValue\">99</td>", Html);
				Assert.Contains("<h2>Running Vusers</h2>", Html);
				// The image name comes from the report file's name plus _Graph and the graph's
				// index, so Report.html gives Report_Graph0.png for the first graph, written
				// beside the report.
				Assert.Contains("<img src=\"Report_Graph0.png\"", Html);
				Assert.Contains("<td>Running Vusers</td><td>2</td><td>2</td><td>2</td>", Html);
				Assert.True(File.Exists(S.Folder + @"\Report_Graph0.png"));
				// The value of the row with a matching key is replaced in the file itself, and
				// Found comes back as a boxed bool that tells whether the key was there.
				S.Analysis.UpdateHtmlReportSummary(ReportFile, "Duration (seconds)", "95", out object Found);
				Assert.Equal(true, Found);
				Assert.Contains("<td class=\"SummaryValue\">95</td>", File.ReadAllText(ReportFile));
				S.Analysis.UpdateHtmlReportSummary(ReportFile, "Errors", "0", out Found);
				Assert.Equal(false, Found);
				((System.IDisposable)S.Reports.GetLra_Report(0)).Dispose();
				// Disposing the only graph report removes it from the report manager, so this
				// report has no h2 graph section.
				S.Analysis.CreateHtmlReport(S.Folder + @"\Left.html", 0);
				Assert.DoesNotContain("<h2>", File.ReadAllText(S.Folder + @"\Left.html"));
			}
		}

		[Fact]
		public void CreateOneExcelWritesTheGraphsDataOrSaysWhyNot()
		{
			using (TestSession S = new TestSession())
			{
				ILra_Result Result = S.NewSessionWithResult();
				ILra_Report Pie = S.CreateReport(Result, "TransactionSummary"), Vusers = S.CreateReport(Result, "RunningVusers");
				// The merged graph combines the pie and the Vusers graph; its export is tested
				// below.
				ILra_Report Merged = (ILra_Report)S.Reports.CreateMergedGraph("RTM", 1, Pie, Vusers);
				string Dir = S.Folder + @"\Sheets";
				// An empty folder and an empty file name each return their own message instead of
				// raising an error, and an empty string means success.
				Assert.Equal(COMstrings.SAVING_PATH_NULL, S.Reports.CreateOneExcel("", "Pie", Pie));
				Assert.Equal(COMstrings.NO_XLS_FILE_NAME, S.Reports.CreateOneExcel(Dir, "", Pie));
				// A trailing backslash is accepted, and the missing Sheets folder gets created.
				Assert.Equal("", S.Reports.CreateOneExcel(Dir + @"\", "Pie", Pie));
				// Each of the 10 steps has two Logins and two Searches, so each transaction count
				// is 20.
				Assert.Equal(new[] { "Transaction Name\tTransactions", "Login\t20", "Search\t20" }, File.ReadAllLines(Dir + @"\Pie.xls"));
				Assert.Equal("", S.Reports.CreateOneExcel(Dir, "Vusers", Vusers));
				Assert.Equal("Elapsed Scenario Time\tRunning Vusers", File.ReadAllLines(Dir + @"\Vusers.xls")[0]);
				// Index 10 counts the header row, and that line holds the 90 s row with 2 running
				// Vusers.
				Assert.Equal("90\t2", File.ReadAllLines(Dir + @"\Vusers.xls")[10]);
				Assert.Equal("", S.Reports.CreateOneExcel(Dir, "Merged", Merged));
				// The merged graph's export returns success but writes no file.
				Assert.False(File.Exists(Dir + @"\Merged.xls"));
				S.Reports.DeleteGraph(Vusers);
				// The report object still exists after DeleteGraph, but the manager no longer
				// finds it.
				Assert.Equal(COMstrings.REPORT_NOT_FOUND, S.Reports.CreateOneExcel(Dir, "Vusers", Vusers));
			}
		}

		[Fact]
		public void CreateAllExcelsWritesAReportPerGraphThatIsNotCurrRTM()
		{
			using (TestSession S = new TestSession())
			{
				ILra_Result Result = S.NewSessionWithResult();
				string Dir = S.Folder + @"\Sheets";
				// Before any graph exists, the call returns this message and does not create an
				// empty folder of sheets.
				Assert.Equal(COMstrings.REPORT_LIST_EMPTY, S.Reports.CreateAllExcels(Dir));
				ILra_Report Times = S.CreateReport(Result, "AverageTransactionResponseTime"), Vusers = S.CreateReport(Result, "RunningVusers");
				S.Reports.CreateMergedGraph("RTM", 1, Times, Vusers);
				S.Reports.CreateMergedGraph("TPS", 2, Times, Vusers);
				Assert.Equal(COMstrings.SAVING_PATH_NULL, S.Reports.CreateAllExcels(""));
				Assert.Equal("", S.Reports.CreateAllExcels(Dir));
				// There are four reports but only three files, numbered from 1; Report3 carries
				// both graphs' columns, so it is the TPS merge, and the RTM merge is left out.
				Assert.Equal(new[] { "Report1.xls", "Report2.xls", "Report3.xls" }, System.Array.ConvertAll(Directory.GetFiles(Dir), Path.GetFileName).OrderBy(F => F));
				Assert.Equal("Elapsed Scenario Time\tLogin\tSearch\tRunning Vusers", File.ReadAllLines(Dir + @"\Report3.xls")[0]);
				((System.IDisposable)Vusers).Dispose();
				// Disposing the Vusers graph removes it from the list, so a fresh folder gets only
				// two sheets.
				Assert.Equal("", S.Reports.CreateAllExcels(Dir + "2"));
				Assert.Equal(2, Directory.GetFiles(Dir + "2").Length);
			}
		}
	}
}
