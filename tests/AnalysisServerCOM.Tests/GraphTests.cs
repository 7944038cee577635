/*
 * Checks how the report manager builds, deletes, merges, renames, draws and saves graphs over a
 * session's result. Each test opens a TestSession, adds a result and creates graphs from named
 * templates or from .def files written into the session folder. It then inspects both the
 * ILra_Report interface and the TeeChart chart behind it. Merged graphs are built from existing
 * reports, and saved sessions are reopened after S.Restart to check what was kept.
 */
using System.Drawing;
using System.IO;
using System.Linq;
using AnalysisServerCOM_IMP;
using AnalysisServerCOM_TLB;
using Xunit;

namespace AnalysisServerCOM.Tests
{
	using COMstrings = COMstrings.Units.COMstrings;

	public class GraphTests
	{
		[Fact]
		public void CreateLra_ReportBuildsTheTemplatesGraphOverTheResult()
		{
			using (TestSession S = new TestSession())
			{
				ILra_Report Report = S.CreateReport(S.NewSessionWithResult(), "AverageTransactionResponseTime");
				// A template graph is shown in a single-chart form. IDs start at 1, and
				// GetTabViewFromReport gives null for an index that has no report.
				Assert.IsType<LraSingleChartFrm.TLra_SingleChartForm>(Report.GetReportObject());
				Assert.Equal("Average Transaction Response Time", Report.GetGraphTitle());
				Assert.StartsWith("The average response time", Report.GetDescription());
				Assert.Equal(1, S.Reports.GetLra_ReportCount());
				Assert.Same(Report, S.Reports.GetLra_Report(0));
				Assert.Equal(1, Report.GetReportID());
				Assert.Same(Report.GetReportObject(), ((TLraCOM_ReportManager)S.Reports).GetTabViewFromReport(0));
				Assert.Null(((TLraCOM_ReportManager)S.Reports).GetTabViewFromReport(1));
				Chart.TChart Chart = S.ChartOf(Report);
				// Each measurement of the result becomes one series, in the order Login, Search.
				Assert.Equal(new[] { "Login", "Search" }, Enumerable.Range(0, Chart.SeriesCount()).Select(I => Chart.get_Series(I).Title));
				// Search in 5 s groups: 2 s until 50 s, then (2 + 6) / 2.
				Assert.Equal(new double[] { 2, 2, 2, 2, 2, 4, 4, 4, 4, 4 }, TestSession.Values(Chart.get_Series(1).YValues));
				Assert.Equal(new double[] { 0, 10, 20, 30, 40, 50, 60, 70, 80, 90 }, TestSession.Values(Chart.get_Series(1).XValues));
			}
		}

		[Fact]
		public void AGraphWithNoDataIsNotMadeAndAMissingTemplateIsAnError()
		{
			using (TestSession S = new TestSession())
			{
				ILra_Result Result = S.NewSessionWithResult();
				// A result with no rows yields no graph: CreateLra_Report returns null rather than
				// throwing. A .def file naming a Hits measurement also gives null.
				ILra_Result Empty = (ILra_Result)S.Results.AddLra_Result(S.MakeResult("Empty", new string[0]));
				Assert.Null(S.Reports.CreateLra_Report(Empty, "RunningVusers"));
				File.WriteAllText(S.Folder + @"\Hits.def", "[Graph Definitions]\nMeasurement=Hits\n");
				Assert.Null(S.Reports.CreateLra_ReportFromDefFile(Result, S.Folder + @"\Hits.def"));
				// Only a template name with no file behind it throws, and none of the three calls
				// adds a report.
				Assert.Throws<FileNotFoundException>(() => S.Reports.CreateLra_Report(Result, "NoSuchTemplate"));
				Assert.Equal(0, S.Reports.GetLra_ReportCount());
			}
		}

		[Fact]
		public void CreateLra_ReportFromDefFileBuildsTheGraphOfAGraphFile()
		{
			using (TestSession S = new TestSession())
			{
				ILra_Result Result = S.NewSessionWithResult();
				S.CreateReport(Result, "RunningVusers");
				// The [BasicInfo] title and the CustomData key reach the graph, and the 20 s
				// granularity leaves five points.
				File.WriteAllText(S.Folder + @"\Custom.def", "[BasicInfo]\nTitle=Logins\n[Graph Definitions]\nMeasurement=Count\nXAxis=Time\nGranularity=20\nCustomData=kept\n");
				ILra_Report Report = (ILra_Report)S.Reports.CreateLra_ReportFromDefFile(Result, S.Folder + @"\Custom.def");
				// IDs keep counting across the manager, since the Running Vusers graph made first
				// took ID 1.
				Assert.Equal(2, Report.GetReportID());
				Assert.Equal("Logins", Report.GetGraphTitle());
				Assert.Equal("kept", Report.GetCustomData());
				Assert.Equal(new double[] { 4, 4, 4, 4, 4 }, TestSession.Values(S.ChartOf(Report).get_Series(0).YValues));
			}
		}

		[Fact]
		public void DeleteGraphTakesTheReportOutOfTheList()
		{
			using (TestSession S = new TestSession())
			{
				ILra_Result Result = S.NewSessionWithResult();
				ILra_Report First = S.CreateReport(Result, "RunningVusers"), Second = S.CreateReport(Result, "RunningVusers");
				// DeleteGraph returns an empty string when it removes the report and
				// REPORT_NOT_FOUND for one already gone. Later reports move down one index.
				Assert.Equal("", S.Reports.DeleteGraph(First));
				Assert.Equal(COMstrings.REPORT_NOT_FOUND, S.Reports.DeleteGraph(First));
				Assert.Same(Second, S.Reports.GetLra_Report(0));
				// A report can be merged with itself. Deleting the later merge leaves Second at
				// index 0 and FirstMerge at index 1.
				ILra_Report FirstMerge = (ILra_Report)S.Reports.CreateMergedGraph("First merge", 1, Second, Second);
				ILra_Report SecondMerge = (ILra_Report)S.Reports.CreateMergedGraph("Second merge", 2, Second, Second);
				Assert.Equal("", S.Reports.DeleteGraph(SecondMerge));
				Assert.Equal(COMstrings.REPORT_NOT_FOUND, S.Reports.DeleteGraph(SecondMerge));
				Assert.Equal(2, S.Reports.GetLra_ReportCount());
				Assert.Same(FirstMerge, S.Reports.GetLra_Report(1));
			}
		}

		[Fact]
		public void CreateMergedGraphShowsTheSeriesOfBothGraphs()
		{
			using (TestSession S = new TestSession())
			{
				ILra_Result Result = S.NewSessionWithResult();
				ILra_Report Times = S.CreateReport(Result, "AverageTransactionResponseTime"), Vusers = S.CreateReport(Result, "RunningVusers");
				// The merged graph is an overlay form titled by the first argument, with the first
				// graph's series followed by the second's. The second argument picks the chart
				// type: 2 gives ctCurrTPS and 7 gives ctRTM_SLA.
				ILra_Report Merged = (ILra_Report)S.Reports.CreateMergedGraph("Load and times", 2, Times, Vusers);
				Assert.IsType<LraOverlayForm.TLra_OverlayChartForm>(Merged.GetReportObject());
				Assert.Equal("Load and times", Merged.GetGraphTitle());
				Assert.Equal(LRTypes.TLra_ChartType.ctCurrTPS, Merged.GetReportObject().GetChartDocument().GetChartType());
				Assert.Equal(new[] { "Login", "Search", "Running Vusers" }, Enumerable.Range(0, 3).Select(I => S.ChartOf(Merged).get_Series(I).Title));
				Assert.Equal(LRTypes.TLra_ChartType.ctRTM_SLA, ((ILra_Report)S.Reports.CreateMergedGraph("Other", 7, Times, Vusers)).GetReportObject().GetChartDocument().GetChartType());
			}
		}

		[Fact]
		public void SetGraphTitleRenamesTheDocumentAndTheChart()
		{
			using (TestSession S = new TestSession())
			{
				ILra_Report Report = S.CreateReport(S.NewSessionWithResult(), "RunningVusers");
				Report.SetGraphTitle("Vusers");
				Assert.Equal("Vusers", Report.GetGraphTitle());
				// The chart title is a string list, whose Text ends every line with CRLF.
				Assert.Equal("Vusers\r\n", S.ChartOf(Report).Title.Text.Text);
			}
		}

		[Fact]
		public void MeasurementsOfALineGraphAreItsSeries()
		{
			using (TestSession S = new TestSession())
			{
				ILra_Report Report = S.CreateReport(S.NewSessionWithResult(), "AverageTransactionResponseTime");
				Assert.Equal(2, Report.GetMeasurementCount());
				Assert.Equal("Search", Report.GetMeasurementName(1));
				// Search takes the second palette entry, 0x008000, which reads the same as RGB and
				// as TColor.
				Assert.Equal(0x008000, Report.GetMeasurementColor(1));
				Assert.Equal(1, Report.CanHideMeasurements());
				// ShowMeasurement(1, 0) hides Search and returns 0, while Login stays shown.
				Assert.Equal(0, Report.ShowMeasurement(1, 0));
				Assert.Equal(0, Report.IsMeasurementShown(1));
				Assert.Equal(1, Report.IsMeasurementShown(0));
			}
		}

		[Fact]
		public void MeasurementsOfAPieAreItsSlices()
		{
			using (TestSession S = new TestSession())
			{
				ILra_Report Report = S.CreateReport(S.NewSessionWithResult(), "TransactionSummary");
				// The summary is one pie series whose slices are the measurements. Slices can't be
				// hidden, so ShowMeasurement fails with E_FAIL and the slice stays shown.
				Assert.IsType<Series.TPieSeries>(S.ChartOf(Report).get_Series(0));
				Assert.Equal(2, Report.GetMeasurementCount());
				Assert.Equal("Search", Report.GetMeasurementName(1));
				Assert.Equal(0x008000, Report.GetMeasurementColor(1));
				Assert.Equal(0, Report.CanHideMeasurements());
				Assert.Equal(TestSession.E_FAIL, Report.ShowMeasurement(1, 0));
				Assert.Equal(1, Report.IsMeasurementShown(1));
			}
		}

		[Fact]
		public void GraphPicturesAreWrittenAtTheSizeAskedWithOrWithoutTheLegend()
		{
			using (TestSession S = new TestSession())
			{
				ILra_Report Report = S.CreateReport(S.NewSessionWithResult(), "AverageTransactionResponseTime");
				Directory.CreateDirectory(S.Folder + @"\Pictures");
				// A size of 0 by 0 gives 640 by 480, and a name without an extension gets .jpeg or
				// .png added.
				Assert.Equal(0, Report.GetGraphAsJPEG(S.Folder + @"\Pictures\Graph", 0, 0, 1));
				Assert.Equal(0, Report.GetGraphAsPng(S.Folder + @"\Pictures\WithLegend.png", 400, 300, 1));
				Assert.Equal(0, Report.GetGraphAsPng(S.Folder + @"\Pictures\NoLegend", 400, 300, 0));
				// Writing a picture without the legend leaves the chart's own legend visible.
				Assert.True(S.ChartOf(Report).Legend.Visible);
				using (Image Jpeg = Image.FromStream(new MemoryStream(File.ReadAllBytes(S.Folder + @"\Pictures\Graph.jpeg"))))
					Assert.Equal(new Size(640, 480), Jpeg.Size);
				using (Bitmap WithLegend = new Bitmap(new MemoryStream(File.ReadAllBytes(S.Folder + @"\Pictures\WithLegend.png"))))
				using (Bitmap NoLegend = new Bitmap(new MemoryStream(File.ReadAllBytes(S.Folder + @"\Pictures\NoLegend.png"))))
				{
					Assert.Equal(new Size(400, 300), WithLegend.Size);
					// The first legend mark is red (Login), where the picture without a legend is white.
					Assert.Equal(Color.FromArgb(255, 0, 0).ToArgb(), WithLegend.GetPixel(256, 35).ToArgb());
					Assert.Equal(Color.White.ToArgb(), NoLegend.GetPixel(256, 35).ToArgb());
				}
			}
		}

		[Fact]
		public void GraphsAreKeptWithTheSession()
		{
			using (TestSession S = new TestSession())
			{
				ILra_Result Result = S.NewSessionWithResult();
				ILra_Report Times = S.CreateReport(Result, "AverageTransactionResponseTime");
				Times.ShowMeasurement(0, 0);
				S.Reports.CreateMergedGraph("Merged", 1, Times, S.CreateReport(Result, "TransactionSummary"));
				S.Analysis.SaveSession(S.SessionPath);
				// After saving, the test expects Times's document to be marked saved and
				// Result0_Graph2.cfg to exist in the session folder.
				Assert.True(Times.GetReportObject().GetChartDocument().Saved);
				Assert.True(File.Exists(S.SessionPath + @"\Result0_Graph2.cfg"));
				S.Restart();
				S.Analysis.OpenSession(S.SessionPath);
				// After reopening, the graphs return in creation order and Times keeps Login
				// hidden. The merged graph keeps its three measurements and the chart type
				// ctCurrRTM that 1 chose.
				Assert.Equal(new[] { "Average Transaction Response Time", "Transaction Summary", "Merged" },
					Enumerable.Range(0, 3).Select(I => ((ILra_Report)S.Reports.GetLra_Report(I)).GetGraphTitle()));
				ILra_Report Reopened = (ILra_Report)S.Reports.GetLra_Report(0);
				Assert.Equal(0, Reopened.IsMeasurementShown(0));
				Assert.Equal(3, ((ILra_Report)S.Reports.GetLra_Report(2)).GetMeasurementCount());
				Assert.Equal(LRTypes.TLra_ChartType.ctCurrRTM, ((ILra_Report)S.Reports.GetLra_Report(2)).GetReportObject().GetChartDocument().GetChartType());
			}
		}
	}
}
