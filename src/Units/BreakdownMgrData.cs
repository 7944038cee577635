namespace BreakdownMgrData
{
	// The data module of the transaction breakdown; the COM server's jobs take nothing from it.
	public class TBreakdownMgrDataModule
	{
		public TBreakdownMgrDataModule(object AOwner) { }
	}
}

namespace BreakdownMgrData.Units
{
	public sealed class BreakdownMgrData
	{
		public static global::BreakdownMgrData.TBreakdownMgrDataModule BreakdownMgrDataModule;
	}
}
