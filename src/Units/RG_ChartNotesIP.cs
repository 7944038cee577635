/*
 * For each graph, writes the user notes held by its view as one HTML-encoded paragraph under its
 * title.
 */
using RG_AnalysisInterfaces;

namespace RG_ChartNotesIP
{
	// The user's notes on the graphs.
	public class TRG_ChartNotesIP : TRG_AnalysisIP
	{
		public override string ProcessInstruction(string AReportDir) =>
			ForEachChart((C, I) => "<p>" + Encode(C.View.GetTabUserNotes().Text) + "</p>\n");
	}
}

namespace RG_ChartNotesIP.Units
{
	public sealed class RG_ChartNotesIP { }
}
