/*
 * Saves an SLA supervisor to XML. The root element holds the overall status, and each rule result
 * becomes a Rule element with its name, kind, status and average response time over all loads.
 */
using System.Linq;
using System.Xml.Linq;
using SLARules;
using SLASupervisorInf;

namespace SLAEnginePersistencyInf
{
	public interface ISLAPersistencyHelper
	{
		void PersistSupervisor(TSLaSupervisorAbstract ASupervisor, string AXmlFile);
	}

	// Writes a supervisor's rules and their results as XML; dat\SLAConfig.ini names it.
	public class TSLAPersistencyHelper : ISLAPersistencyHelper
	{
		public void PersistSupervisor(TSLaSupervisorAbstract ASupervisor, string AXmlFile)
		{
			// The cast throws for any supervisor that is not a TSLASupervisor.
			SLASupervisor.TSLASupervisor Supervisor = (SLASupervisor.TSLASupervisor)ASupervisor;
			new XElement("SLASupervisor", new XAttribute("Status", Supervisor.GetTotalSLAResult()),
				Supervisor.Results.Select(R => new XElement("Rule",
					new XAttribute("Name", R.RuleDef.Name),
					new XAttribute("Type", R.RuleDef is SLALoadRuleDef ? "Load" : "Simple"),
					new XAttribute("Status", R.Status),
					new XAttribute("AverageResponseTime", R.GetActualResult(-1, -2))))).Save(AXmlFile);
		}
	}
}

namespace SLAEnginePersistencyInf.Units
{
	public sealed class SLAEnginePersistencyInf { }
}
