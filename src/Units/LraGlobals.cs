namespace LraGlobals.Units
{
	// What the report generator's instance processors read: the server's engine objects.
	public sealed class LraGlobals
	{
		public static LraSummaryData.TLra_SummaryData GLra_SummaryDoc;
		public static RCW_ReportGeneratorLib.IRG_Facade GLra_ReportGenerator;
		public static LraResult.TLra_ResultMgr GLra_ResultManager;
		public static LraChartViewFactory.TLra_ChartViewFactory GLra_ChartViewFactory;
	}
}
