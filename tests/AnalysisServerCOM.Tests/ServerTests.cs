/*
 * Checks the server's start-up and its report generator. On construction, the server registers
 * thirteen named content processors on its report facade, publishes the facade, the result manager
 * and the chart view factory in LraGlobals, and turns on default settings; Dispose clears those
 * globals again. It also checks workspace version detection, a rich report built from the
 * template, and which facade RegisterInstProcessors fills.
 */
using System.IO;
using System.Linq;
using AnalysisServerCOM_IMP;
using RCW_ReportGeneratorLib;
using Xunit;

namespace AnalysisServerCOM.Tests
{
	using LraGlobals = LraGlobals.Units.LraGlobals;

	public class ServerTests
	{
		/// <summary>
		/// Listed in ordinal order, so they can be compared with the facade's sorted keys.
		/// </summary>
		private static readonly string[] ProcessorNames = { "ChartDescription", "ChartDetails", "ChartImage", "ChartLegend", "ChartNotes", "MeasurementDesc",
			"ResultFiles", "RunTimeSettings", "ScenarioSummary", "SchedulerInfo", "Scripts", "Terminology", "TopTransactions" };

		[Fact]
		public void StartsWithItsProcessorsSettingsAndGlobalsThenDisposes()
		{
			using (TestSession S = new TestSession())
			{
				RG_FacadeClass Facade = (RG_FacadeClass)S.Analysis.ReportGenerator;
				// The keys are sorted with an ordinal comparer, so the expected order does not
				// depend on the current culture.
				Assert.Equal(ProcessorNames, Facade.Processors.Keys.OrderBy(K => K, System.StringComparer.Ordinal));
				Assert.Same(Facade, LraGlobals.GLra_ReportGenerator);
				// The result manager inside the COM wrapper must be the same object as the global
				// one and the session manager's, so every part works on the same results.
				Assert.Same(((TLraCOM_ResultManager)S.Analysis.GetLra_ResultManager()).GetIntResultManager(), LraGlobals.GLra_ResultManager);
				Assert.Same(LraGlobals.GLra_ResultManager, SessionMgr.Units.SessionMgr.GSessionMgr.ResultMgr);
				Assert.Same(((TLraCOM_ReportManager)S.Analysis.GetLra_ReportManager()).ChartViewFactory, LraGlobals.GLra_ChartViewFactory);
				Assert.True(LraGlobals.GLra_ResultManager.SLASettings.IsEnabled);
				Assert.Equal(5, LraGlobals.GLra_ResultManager.FlowSettings.DefaultGranularity);
				Assert.Equal("Running Vusers", Lra_UINamesMap.Units.Lra_UINamesMap.GLra_UINamesMap.GetUIName("RunningVusers"));
				// The delimiter used for Jet text data must equal the VCL list separator.
				Assert.Equal(Borland.Vcl.Units.SysUtils.ListSeparator, Lra_Functions.Units.Lra_Functions.g_JetDelimiter);
			}
			// The globals are cleared only when the session has been disposed, after the using
			// block.
			Assert.Null(LraGlobals.GLra_ReportGenerator);
			Assert.Null(SessionMgr.Units.SessionMgr.GSessionMgr);
		}

		[Fact]
		public void CheckVersionTellsMissingOldAndCurrentWorkspaces()
		{
			using (TestSession S = new TestSession())
			{
				Directory.CreateDirectory(S.Folder);
				File.WriteAllText(S.Folder + @"\Old.lra", "[Workspace]\nVerNo=9\n");
				File.WriteAllText(S.Folder + @"\New.lra", "[Workspace]\nVerNo=10\n");
				// An empty or missing path gives -2, and an .lra whose VerNo is 9 gives -1.
				Assert.Equal(-2, S.Analysis.CheckVersion(""));
				Assert.Equal(-2, S.Analysis.CheckVersion(S.Folder + @"\None.lra"));
				Assert.Equal(-1, S.Analysis.CheckVersion(S.Folder + @"\Old.lra"));
				// New.mdb does not exist, but New.lra, with VerNo=10, does, and the call answers
				// 0.
				Assert.Equal(0, S.Analysis.CheckVersion(S.Folder + @"\New.mdb"));
			}
		}

		[Fact]
		public void RichReportFromTheShippedTemplateHoldsEachProcessorsContent()
		{
			using (TestSession S = new TestSession())
			{
				// The note set here has to come back through the ChartNotes processor.
				S.CreateReport(S.NewSessionWithResult(), "AverageTransactionResponseTime").SetNotes("Slow after the first minute");
				S.Analysis.CreateSummaryData();
				// The report is written into the session folder under the template's file name.
				S.Analysis.CreateRichReports("RichReportTemplate.html");
				string Html = File.ReadAllText(S.SessionPath + @"\RichReportTemplate.html");
				// Leftover double braces would mean some placeholder was not filled by a
				// processor.
				Assert.DoesNotContain("{{", Html);
				foreach (string Content in new[]
				{
					"<td>Scenario Elapsed Time</td><td>Elapsed Scenario Time</td>",                       // Terminology
					"<td>Script1</td><td>Login.usr</td>",                                                 // Scripts
					"<td class=\"SummaryKey\">Result</td><td class=\"SummaryValue\">Run1</td>",           // ScenarioSummary
					"<tr><td>Search</td><td>3</td></tr>\n<tr><td>Login</td><td>2</td></tr>",             // TopTransactions
					"<td>ThinkTime</td><td>Ignore</td>",                                                  // RunTimeSettings
					"<td>Average Transaction Response Time</td><td>The average time, in seconds,",       // MeasurementDesc
					"<td>Vusers</td><td>2</td>",                                                          // SchedulerInfo
					@"Run1\Run1.lrr</td>",                                                               // ResultFiles
					"<img src=\"RichReport_Graph0.png\"",                                                 // ChartImage
					"<td style=\"background-color:#FF0000\"></td><td>Login</td><td>2</td><td>2</td><td>2</td>", // ChartLegend
					"<td>Granularity (seconds)</td><td>5</td>",                                           // ChartDetails
					"<p>Slow after the first minute\r\n</p>",                                             // ChartNotes
					"<p>The average response time of each transaction over"                               // ChartDescription
				})
					Assert.Contains(Content, Html);
				Assert.True(File.Exists(S.SessionPath + @"\RichReport_Graph0.png"));
			}
		}

		[Fact]
		public void RegisterInstProcessorsUsesTheFacadeGivenOrTheServersOwn()
		{
			using (TestSession S = new TestSession())
			{
				RG_FacadeClass Given = new RG_FacadeClass(), Own = new RG_FacadeClass();
				// The given facade gets the processors, without taking the place of the server's
				// own.
				S.Analysis.RegisterInstProcessors(Given);
				S.Analysis.ReportGenerator = Own;
				// When the argument is null, the server's current ReportGenerator is filled
				// instead.
				S.Analysis.RegisterInstProcessors(null);
				Assert.Same(Own, S.Analysis.ReportGenerator);
				Assert.Equal(ProcessorNames, Given.Processors.Keys.OrderBy(K => K, System.StringComparer.Ordinal));
				Assert.Equal(ProcessorNames, Own.Processors.Keys.OrderBy(K => K, System.StringComparer.Ordinal));
				S.Analysis.ReportGenerator = null;
				// With neither a given facade nor the server's own, the call must still return
				// without an error.
				S.Analysis.RegisterInstProcessors(null);
			}
		}
	}
}
