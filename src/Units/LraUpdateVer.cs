using LraResult;

namespace LraUpdateVer
{
	// Brings a workspace of an older version (VerNo below TLra_ResultMgr.WORKSPACE_VERSION) up to this one.
	// The older workspaces hold the same results and graphs; only their version number is older.
	public class TLra_ConvertVersion
	{
		private readonly TLra_ResultMgr m_ResultMgr;
		public LraChartFactory.TLra_ChartFactory ChartFactory;

		public TLra_ConvertVersion(TLra_ResultMgr AResultMgr)
		{
			m_ResultMgr = AResultMgr;
		}

		public bool IsWorkSpaceLatestVersion() => m_ResultMgr.WorkSpaceVersion >= TLra_ResultMgr.WORKSPACE_VERSION;

		public bool UpdateToLatestVersion()
		{
			m_ResultMgr.WorkSpaceVersion = TLra_ResultMgr.WORKSPACE_VERSION;
			return true;
		}

		public void Free() => ChartFactory = null;
	}
}

namespace LraUpdateVer.Units
{
	public sealed class LraUpdateVer { }
}
