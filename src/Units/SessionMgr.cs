namespace SessionMgr
{
	// The session's result manager. Changes of its results are bracketed by BeforeResultsChanged and
	// AfterResultChanged, which tell the views; the COM server has none, so they only keep the nesting.
	public class TLra_SessionMgr
	{
		public LraResult.TLra_ResultMgr ResultMgr;
		private int m_ChangeDepth;

		public void BeforeResultsChanged() => m_ChangeDepth++;

		public void AfterResultChanged() => m_ChangeDepth--;
	}
}

namespace SessionMgr.Units
{
	public sealed class SessionMgr
	{
		public static global::SessionMgr.TLra_SessionMgr GSessionMgr;
	}
}
