// Plays the COM client: a session with one result, a graph saved as a PNG, an HTML report, the SLA status.
using System;
using AnalysisServerCOM_IMP;
using AnalysisServerCOM_TLB;

class Program
{
	static void Main(string[] args)
	{
		// The session folder comes from the first argument, or from a default path. The graph
		// picture, the report and the saved session all go under it.
		string SessionPath = args.Length > 0 ? args[0] : @"\tmp\AnalysisServerCOM_Example\Session1";
		// The result file is looked for in a Result folder under the program's base directory.
		string ResultFile = AppDomain.CurrentDomain.BaseDirectory + @"Result\Demo.lrr";
		TLra_AnalysisServerCOMInterface Server = new TLra_AnalysisServerCOMInterface();
		ILra_AnalysisServerCOMInterface Analysis = Server;
		Console.WriteLine("NewSession: '" + Analysis.NewSession(SessionPath) + "'");
		ILra_Result Result = (ILra_Result)((ILra_ResultManager)Analysis.GetLra_ResultManager()).AddLra_Result(ResultFile);
		Console.WriteLine("Result: " + Result.GetResultName() + ", SLA status " + Result.GetSLAResult(-1, -1));
		// The graph is built over the result added just before, so that step must come first.
		ILra_Report Report = (ILra_Report)((ILra_ReportManager)Analysis.GetLra_ReportManager()).CreateLra_Report(Result, "AverageTransactionResponseTime");
		Console.WriteLine("Graph: " + Report.GetGraphTitle() + ", PNG: " + Report.GetGraphAsPng(SessionPath + @"\Graph.png", 640, 480, 1));
		// The summary data is made before the HTML report is written.
		Analysis.CreateSummaryData();
		Analysis.CreateHtmlReport(SessionPath + @"\Report.html", 0);
		Console.WriteLine("SaveSession: '" + Analysis.SaveSession(SessionPath) + "'");
		Server.Dispose();
	}
}
