/*
 * Judges a result by its SLA rules. SetRulesData parses the result's configuration, SetFilter can
 * narrow the time range, and CalculateSLAs builds one rule result per rule from the matching
 * samples. GetTotalSLAResult and the lookup methods read what the last CalculateSLAs left, and
 * Results stays empty until that call.
 */
using System.Collections.Generic;
using System.Linq;
using filterdata;
using LraResult;
using SLARules;
using SLARulesInf;
using SLARulesResult;
using SLASupervisorInf;

namespace SLASupervisor
{
	// Judges a result's samples inside a filter by the rules of the result's SLA configuration.
	public class TSLASupervisor : TSLaSupervisorAbstract
	{
		private readonly TLra_Result m_Result;
		private TLra_FilterData m_Filter = new TLra_FilterData();
		public List<ISLARuleDef> Rules = new List<ISLARuleDef>();
		public List<TSLARuleResult> Results = new List<TSLARuleResult>();

		public TSLASupervisor(TLra_Result AResult)
		{
			m_Result = AResult;
		}

		public void SetFilter(TLra_FilterData AFilter) => m_Filter = AFilter;

		public void SetRulesData() => Rules = global::SLARules.Units.SLARules.ReadRules(m_Result.SLAConfigString);

		public void CalculateSLAs()
		{
			int Interval = ((TLra_ResultMgr)m_Result.Father).DataCollectionInfo.BaseAggGran;
			Dictionary<long, int> RunningVusers = TLra_Result.GetRunningVusers(m_Result.Samples, Interval);
			// For a RunningVusers rule, a sample's load is the count for its time bucket: Time
			// divided by BaseAggGran, rounded down. With time 12 and an interval of 5, the bucket
			// is 2. All other rules get a load of 0.
			double Load(ISLARuleDef ARule, TLra_Sample ASample) =>
				(ARule as SLALoadRuleDef)?.CriteriaMeasurement == "RunningVusers" ? RunningVusers[(long)System.Math.Floor(ASample.Time / Interval)] : 0;
			Results = Rules.Select(R => new TSLARuleResult(R, m_Result.Samples
				.Where(S => S.Transaction == R.Name && m_Filter.Accepts(LraConstants.Units.LraConstants.TIME_DIM_NAME, S.Time))
				.Select(S => (Load(R, S), S.ResponseTime)).ToList())).ToList();
		}

		public override TSLAStatus GetTotalSLAResult() =>
			Results.Any(R => R.Status == TSLAStatus.slaFailed) ? TSLAStatus.slaFailed
			: Results.Any(R => R.Status == TSLAStatus.slaPassed) ? TSLAStatus.slaPassed : TSLAStatus.slaNoData;

		public ISLARuleDef GetRuleDefinitionByName(string AName) => Rules.Find(R => R.Name == AName);

		public ISLARuleResult GetRuleResultByName(string AName) => Results.Find(R => R.RuleDef.Name == AName);
	}
}

namespace SLASupervisor.Units
{
	public sealed class SLASupervisor { }
}
