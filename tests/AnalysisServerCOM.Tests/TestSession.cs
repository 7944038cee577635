using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using AnalysisServerCOM_IMP;
using AnalysisServerCOM_TLB;
using Xunit;

// The server keeps its engine in globals (as the Delphi units do), so one server runs at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace AnalysisServerCOM.Tests
{
	// A server and a folder of its own for one test; paths are spelled as a Windows COM client spells them.
	public sealed class TestSession : IDisposable
	{
		public const int E_FAIL = unchecked((int)0x80004005), E_INVALIDARG = unchecked((int)0x80070057);

		/// <summary>
		/// A new GUID per test keeps leftovers from other runs out of the way.
		/// </summary>
		public readonly string Folder = @"\tmp\AnalysisServerCOM.Tests\" + Guid.NewGuid().ToString("N");
		public TLra_AnalysisServerCOMInterface Server = new TLra_AnalysisServerCOMInterface();

		public ILra_AnalysisServerCOMInterface Analysis => Server;
		public ILra_ResultManager Results => (ILra_ResultManager)Analysis.GetLra_ResultManager();
		public ILra_ReportManager Reports => (ILra_ReportManager)Analysis.GetLra_ReportManager();
		public string SessionPath => Folder + @"\Session";

		// Every 10 s: Login by u1 (1 s) and u2 (3 s), Search by u1 (2 s) and u2 (2 s, from 50 s on 6 s; the last one fails).
		public static IEnumerable<string> StandardSamples() => Enumerable.Range(0, 10).SelectMany(I => new[]
		{
			Row(10 * I, "u1", "Login", 1), Row(10 * I + 1, "u2", "Login", 3),
			Row(10 * I + 2, "u1", "Search", 2), Row(10 * I + 3, "u2", "Search", I < 5 ? 2 : 6, I != 9)
		});

		/// <summary>
		/// Invariant culture keeps the decimal point a dot, so numbers never add a comma to the CSV
		/// row.
		/// </summary>
		public static string Row(double ATime, string AVuser, string ATransaction, double AResponseTime, bool APassed = true) =>
			string.Join(",", ATime.ToString(CultureInfo.InvariantCulture), AVuser, ATransaction, AResponseTime.ToString(CultureInfo.InvariantCulture), APassed ? "Pass" : "Fail");

		// Writes a result's folder: <name>.lrr, <name>.csv and, when given, SLAConfiguration.xml; returns the .lrr's path.
		public string MakeResult(string AName, IEnumerable<string> ASamples, string ASLAConfiguration = null)
		{
			string Dir = Folder + @"\" + AName;
			Directory.CreateDirectory(Dir);
			// The name written here is what GetResultName reports.
			File.WriteAllText(Dir + @"\" + AName + ".lrr", "[General]\nName=" + AName + "\n[Scripts]\nScript1=Login.usr\n[RunTimeSettings]\nThinkTime=Ignore\n[Scheduler]\nVusers=2\n");
			// The header comes first; the samples follow in the order given.
			File.WriteAllLines(Dir + @"\" + AName + ".csv", new[] { "Time,Vuser,Transaction,ResponseTime,Status" }.Concat(ASamples));
			if (ASLAConfiguration != null)
				File.WriteAllText(Dir + @"\SLAConfiguration.xml", ASLAConfiguration);
			return Dir + @"\" + AName + ".lrr";
		}

		public ILra_Result NewSessionWithResult(IEnumerable<string> ASamples = null, string ASLAConfiguration = null)
		{
			Analysis.NewSession(SessionPath);
			// The tests expect this first result to be called Run1.
			return (ILra_Result)Results.AddLra_Result(MakeResult("Run1", ASamples ?? StandardSamples(), ASLAConfiguration));
		}

		public ILra_Report CreateReport(ILra_Result AResult, string ATemplateName) => (ILra_Report)Reports.CreateLra_Report(AResult, ATemplateName);

		public Chart.TChart ChartOf(ILra_Report AReport) => AReport.GetReportObject().GetMainChart();

		public static double[] Values(TeEngine.TChartValueList AValues) => Enumerable.Range(0, AValues.Count).Select(I => AValues[I]).ToArray();

		// A new server in place of the old one, as a second run of the client.
		public void Restart()
		{
			// The old server goes before the new one starts, since the engine lives in globals and
			// only one server may run.
			Server.Dispose();
			Server = new TLra_AnalysisServerCOMInterface();
		}

		public void Dispose()
		{
			// The server is disposed before its folder is removed.
			Server.Dispose();
			// The folder exists only after something wrote to it.
			if (Directory.Exists(Folder))
				Directory.Delete(Folder, true);
		}
	}
}
