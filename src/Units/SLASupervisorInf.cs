/*
 * Holds the SLA statuses and the abstract base class whose supervisors report an overall status.
 */
namespace SLASupervisorInf
{
	public enum TSLAStatus { slaPassed, slaFailed, slaNoData }

	public abstract class TSLaSupervisorAbstract
	{
		public abstract TSLAStatus GetTotalSLAResult();
	}
}

namespace SLASupervisorInf.Units
{
	public sealed class SLASupervisorInf { }
}
