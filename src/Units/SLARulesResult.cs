/*
 * Works out a rule's status once, when built, by comparing the average response time in each
 * half-open load range with that range's allowed value. GetActualResult computes the average again
 * for any range it is asked for.
 */
using System.Collections.Generic;
using System.Linq;
using SLARules;
using SLARulesInf;
using SLASupervisorInf;
using SLAThresholds;

namespace SLARulesResult
{
	// A rule calculated over its transaction's samples, each given as (load, response time).
	public class TSLARuleResult : ISLARuleResult
	{
		public readonly ISLARuleDef RuleDef;
		public readonly TSLAStatus Status;
		private readonly List<(double Load, double ResponseTime)> m_Samples;

		public TSLARuleResult(ISLARuleDef ARuleDef, List<(double Load, double ResponseTime)> ASamples)
		{
			RuleDef = ARuleDef;
			m_Samples = ASamples;
			IEnumerable<(double Actual, double Allowed)> Checks = ARuleDef is SLALoadRuleDef LoadRule
				? LoadRule.ThresholdsContainer.ThresholdsCollection.Cast<SLAThreshold>().Select(T => (Average(T.StartLoadValue, T.EndLoadValue), T.ThresholdValue))
				: new[] { (Average(double.NegativeInfinity, double.PositiveInfinity), ((SLASimpleRuleDef)ARuleDef).Threshold) };
			// A range with no samples averages -1 and is dropped, so it neither passes nor fails.
			// If no range is left, the status is slaNoData. Otherwise one range over its limit
			// fails the rule; averages of 1.2 and 1.8 against 1.5 fail.
			Checks = Checks.Where(C => C.Actual >= 0).ToList();
			Status = !Checks.Any() ? TSLAStatus.slaNoData : Checks.Any(C => C.Actual > C.Allowed) ? TSLAStatus.slaFailed : TSLAStatus.slaPassed;
		}

		private double Average(double AStartLoad, double AEndLoad)
		{
			List<double> Times = m_Samples.Where(S => AStartLoad <= S.Load && S.Load < AEndLoad).Select(S => S.ResponseTime).ToList();
			return Times.Count == 0 ? -1 : Times.Average();
		}

		public object GetActualResult(double AStartLoad, double AEndLoad) =>
			Average(AStartLoad == -1 ? double.NegativeInfinity : AStartLoad, AEndLoad == -2 ? double.PositiveInfinity : AEndLoad);
	}
}
