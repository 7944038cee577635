/*
 * Exercises the per-graph operations of ILra_Report through a TestSession. Each test builds a
 * fresh session with a result, creates graphs from named templates, calls one group of operations
 * and inspects the TeeChart series that S.ChartOf returns. Return codes are compared with 0, 1 and
 * TestSession's error constants, and anything meant to persist is read again after saving,
 * restarting and reopening the session.
 */
using System;
using System.IO;
using System.Linq;
using AnalysisServerCOM_TLB;
using Xunit;

namespace AnalysisServerCOM.Tests
{
	public class GraphOperationTests
	{
		[Fact]
		public void NotesAndCustomDataAreKeptWithTheGraph()
		{
			using (TestSession S = new TestSession())
			{
				ILra_Report Report = S.CreateReport(S.NewSessionWithResult(), "RunningVusers");
				// The LF between the two lines comes back from GetNotes as CRLF, with nothing
				// added after the last line.
				Assert.Equal(0, Report.SetNotes("Ramp up\nSteady"));
				Report.SetCustomData("owner=qa");
				Assert.Equal("Ramp up\r\nSteady", Report.GetNotes());
				S.Analysis.SaveSession(S.SessionPath);
				S.Restart();
				S.Analysis.OpenSession(S.SessionPath);
				Report = (ILra_Report)S.Reports.GetLra_Report(0);
				Assert.Equal("Ramp up\r\nSteady", Report.GetNotes());
				Assert.Equal("owner=qa", Report.GetCustomData());
			}
		}

		[Fact]
		public void GranularityIsReadAndSetWithinItsRange()
		{
			using (TestSession S = new TestSession())
			{
				ILra_Result Result = S.NewSessionWithResult();
				ILra_Report Report = S.CreateReport(Result, "AverageTransactionResponseTime");
				int TimeScale = 0;
				// The template's default is a granularity of 5 with a range of 1 to 99, and the
				// test expects a time scale of 2 to come back through the ref argument.
				Assert.Equal(0, Report.GetGranularity(out int Gran, out int Max, out int Min, ref TimeScale));
				Assert.Equal((5, 99, 1, 2), (Gran, Max, Min, TimeScale));
				// Search is 2 s on the 10 s points up to 40 s and 4 s from 50 s on. 20 s groups
				// therefore average 0 to 10 and 20 to 30 to 2, 40 to 50 to (2 + 4) / 2 = 3, and 60
				// to 70 and 80 to 90 to 4.
				Assert.Equal(0, Report.SetGranularity(20, 2));
				Report.GetGranularity(out Gran, out Max, out Min, ref TimeScale);
				Assert.Equal((20, 2), (Gran, TimeScale));
				Assert.Equal(new double[] { 2, 2, 3, 4, 4 }, TestSession.Values(S.ChartOf(Report).get_Series(1).YValues));
				// 100 is above the maximum of 99, so it is refused.
				Assert.Equal(TestSession.E_FAIL, Report.SetGranularity(100, 2));
				S.CreateReport(Result, "TransactionSummary").GetGranularity(out Gran, out Max, out Min, ref TimeScale);
				// A graph with no granularity, here the transaction summary, reports -2 in all
				// four values.
				Assert.Equal((-2, -2, -2, -2), (Gran, Max, Min, TimeScale));
				((IDisposable)Report).Dispose();
				// After Dispose the call still returns 0, but every value is 0.
				Assert.Equal(0, Report.GetGranularity(out Gran, out Max, out Min, ref TimeScale));
				Assert.Equal((0, 0, 0, 0), (Gran, Max, Min, TimeScale));
			}
		}

		[Fact]
		public void ZoomXNarrowsTheTimeShown()
		{
			using (TestSession S = new TestSession())
			{
				ILra_Result Result = S.NewSessionWithResult();
				ILra_Report Report = S.CreateReport(Result, "AverageTransactionResponseTime");
				Assert.True(Report.IsXElapsedTime());
				Assert.False(S.CreateReport(Result, "TransactionSummary").IsXElapsedTime());
				Assert.Equal(0, Report.GetStartEndTime(out int Start, out int End));
				Assert.Equal((0, 90), (Start, End));
				// Zooming turns off the bottom axis's automatic range, and the bounds are checked
				// only to within one unit outward.
				Assert.Equal(0, Report.ZoomX(20, 50));
				TeEngine.TChartAxis Axis = S.ChartOf(Report).BottomAxis;
				Assert.False(Axis.Automatic);
				Assert.InRange(Axis.Minimum, 19, 20);
				Assert.InRange(Axis.Maximum, 50, 51);
				// Zooming back to the whole 0 to 90 range restores the automatic axis.
				Report.ZoomX(0, 90);
				Assert.True(Axis.Automatic);
			}
		}

		[Fact]
		public void ApplyTimeFilterKeepsARangeThatChangesTheGraph()
		{
			using (TestSession S = new TestSession())
			{
				// A sample every 5 s up to 55 s by u1 from 0 s on, u2 from 10 s, u3 from 20 s and u4 from 50 s.
				ILra_Result Result = S.NewSessionWithResult(from I in Enumerable.Range(0, 12) from V in Enumerable.Range(0, 4)
					where 5 * I >= new[] { 0, 10, 20, 50 }[V] select TestSession.Row(5 * I, "u" + (V + 1), "Home", 1));
				ILra_Report Report = S.CreateReport(Result, "RunningVusers");
				// A merged graph filters the copies it merges, not the graphs it was made from.
				ILra_Report Merged = (ILra_Report)S.Reports.CreateMergedGraph("First merge", 1, S.CreateReport(Result, "AverageTransactionResponseTime"), Report);
				// The test expects 1 for 0 to 60, which holds every sample from 0 to 55 s, and 0
				// for 20 to 40, which cuts samples out.
				Assert.Equal(1, Merged.ApplyTimeFilter(0, 60));
				Assert.Equal(0, Merged.ApplyTimeFilter(20, 40));
				Assert.Equal(new[] { "Home", "Running Vusers" }, Enumerable.Range(0, 2).Select(I => S.ChartOf(Merged).get_Series(I).Title));
				Assert.All(Enumerable.Range(0, 2), I => Assert.Equal(new double[] { 20, 25, 30, 35, 40 }, TestSession.Values(S.ChartOf(Merged).get_Series(I).XValues)));
				// At 20, 25, 30, 35 and 40 s, u1, u2 and u3 have started and u4 has not, so
				// Running Vusers is 3 at each point.
				Assert.Equal(new double[] { 3, 3, 3, 3, 3 }, TestSession.Values(S.ChartOf(Merged).get_Series(1).YValues));
				// Row 0 is the header, so row 2 here is Running Vusers, and column 4 is its
				// maximum.
				Assert.Equal("3", ((object[,])Merged.GetMeasurementsData())[2, 4]);
				Assert.Equal(12, S.ChartOf(Report).get_Series(0).YValues.Count);
				// A start after the end is refused with E_INVALIDARG.
				Assert.Equal(TestSession.E_INVALIDARG, Report.ApplyTimeFilter(40, 20));
				Assert.Equal(1, Report.ApplyTimeFilter(0, 60));
				Assert.Equal(12, S.ChartOf(Report).get_Series(0).YValues.Count);
				Assert.Equal(0, Report.ApplyTimeFilter(20, 40));
				Assert.Equal(new double[] { 20, 25, 30, 35, 40 }, TestSession.Values(S.ChartOf(Report).get_Series(0).XValues));
				Assert.Equal(new double[] { 3, 3, 3, 3, 3 }, TestSession.Values(S.ChartOf(Report).get_Series(0).YValues));
				Assert.Equal("3", ((object[,])Report.GetMeasurementsData())[1, 4]);
				Assert.Equal("", S.Reports.CreateOneExcel(S.Folder, "Vusers", Report));
				Assert.Equal(new[] { "20\t3", "40\t3" }, File.ReadAllLines(S.Folder + @"\Vusers.xls").Where((Line, I) => I == 1 || I == 5));
				// A range past the last sample leaves no series and marks the chart data as empty,
				// yet still returns 0.
				Assert.Equal(0, Report.ApplyTimeFilter(200, 300));
				Assert.Equal(0, S.ChartOf(Report).SeriesCount());
				Assert.True(Report.GetReportObject().GetChartDocument().GetChartDataObject().NoData);
			}
		}

		[Fact]
		public void ColorsAndThreeDimensionsAreSetOnTheChart()
		{
			using (TestSession S = new TestSession())
			{
				ILra_Report Report = S.CreateReport(S.NewSessionWithResult(), "RunningVusers");
				Chart.TChart Chart = S.ChartOf(Report);
				// Colours go in as 0xRRGGBB and are stored as TColor 0xBBGGRR, so 0xFF0000 becomes
				// 0x0000FF and 0x00FF80 becomes 0x80FF00. With -1 the chart stays white and the
				// bottom wall stays 0xC0C0C0.
				Assert.Equal(0, Report.SetGraphColors(0xFF0000, -1, 0x00FF80, -1));
				Assert.Equal((0x0000FF, 0xFFFFFF, 0x80FF00, 0xC0C0C0), ((int)Chart.BackWall.Color, (int)Chart.Color, (int)Chart.LeftWall.Color, (int)Chart.BottomWall.Color));
				Report.Set3DPercent(30);
				Assert.Equal(30, Report.Get3DPercent());
				Assert.True(Report.GetReportObject().GetChartDocument().View3D);
				Report.Set3DPercent(0);
				Assert.Equal(0, Report.Get3DPercent());
				Assert.False(Chart.View3D || Report.GetReportObject().GetChartDocument().View3D);
			}
		}

		[Fact]
		public void ScaleForMeasurementMultipliesItsValues()
		{
			using (TestSession S = new TestSession())
			{
				ILra_Report Report = S.CreateReport(S.NewSessionWithResult(), "AverageTransactionResponseTime");
				Assert.Equal(1, Report.GetScaleForMeasurement("Search"));
				Assert.Equal(0, Report.SetScaleForMeasurement("Search", 10));
				Assert.Equal(10, Report.GetScaleForMeasurement("Search"));
				// Search's points of 2 and 4 s are multiplied by the scale of 10.
				Assert.Equal(new double[] { 20, 20, 20, 20, 20, 40, 40, 40, 40, 40 }, TestSession.Values(S.ChartOf(Report).get_Series(1).YValues));
				// A name that is not a measurement of the graph gives -1 on read and E_FAIL on
				// write, and a scale of 0 is refused.
				Assert.Equal(-1, Report.GetScaleForMeasurement("Logout"));
				Assert.Equal(TestSession.E_FAIL, Report.SetScaleForMeasurement("Logout", 2));
				Assert.Equal(TestSession.E_FAIL, Report.SetScaleForMeasurement("Search", 0));
			}
		}

		[Fact]
		public void GetMeasurementsDataIsTheLegendWithRGBColors()
		{
			using (TestSession S = new TestSession())
			{
				object[,] Data = (object[,])S.CreateReport(S.NewSessionWithResult(), "AverageTransactionResponseTime").GetMeasurementsData();
				// Colours come back as decimal RGB strings: palette entry 0, TColor 0x0000FF,
				// reads as 0xFF0000 = 16711680, and 0x008000 = 32768. Search's average of five 2 s
				// and five 4 s points is 3.
				Assert.Equal(new object[,]
				{
					{ "Color", "Measurement", "Minimum", "Average", "Maximum" },
					{ "16711680", "Login", "2", "2", "2" },
					{ "32768", "Search", "2", "3", "4" }
				}, Data);
			}
		}
	}
}
