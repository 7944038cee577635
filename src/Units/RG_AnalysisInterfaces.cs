using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using LraChart;
using LraResult;
using MyIniFiles;
using RCW_ReportGeneratorLib;

namespace RG_AnalysisInterfaces
{
	using LraGlobals = LraGlobals.Units.LraGlobals;

	// The base of the report generator's instance processors: what they read of the server (through
	// LraGlobals) and how they write it.
	public abstract class TRG_AnalysisIP : IRG_InstProcessor
	{
		public abstract string ProcessInstruction(string AReportDir);

		protected static Lra_UINamesMap.TLra_UINamesMap UINames => Lra_UINamesMap.Units.Lra_UINamesMap.GLra_UINamesMap;

		protected static List<TLra_Chart> Charts => LraGlobals.GLra_ChartViewFactory.ChartFactory.Charts;

		protected static IEnumerable<TLra_Result> Results =>
			Enumerable.Range(0, LraGlobals.GLra_ResultManager.GetResultCount()).Select(LraGlobals.GLra_ResultManager.GetResult);

		protected static string Encode(string AText) => WebUtility.HtmlEncode(AText);

		protected static string Table(IEnumerable<string[]> ARows) => LraReportGen.Units.LraReportGen.HtmlTable(ARows);

		// AContent of each graph, under the graph's title.
		protected static string ForEachChart(Func<TLra_Chart, int, string> AContent) =>
			string.Concat(Charts.Select((C, I) => "<h3>" + Encode(C.ChartTitle) + "</h3>\n" + AContent(C, I)));

		// The keys and values of ASection of each result's .lrr file.
		protected static string LrrSection(string ASection) => Table(Results.SelectMany(R =>
		{
			TMyMemIniFile Lrr = new TMyMemIniFile(R.ResultPath, false);
			Borland.Vcl.TStringList Keys = new Borland.Vcl.TStringList();
			Lrr.ReadSection(ASection, Keys);
			return Enumerable.Range(0, Keys.Count).Select(I => new[] { R.ResultName, Keys[I], Lrr.ReadString(ASection, Keys[I], "") });
		}));
	}
}

namespace RG_AnalysisInterfaces.Units
{
	public sealed class RG_AnalysisInterfaces { }
}
