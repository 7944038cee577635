using System.Collections.Generic;
using System.Linq;
using RG_AnalysisInterfaces;

namespace RG_TopTransacionsIP
{
	// The five transactions of the summary with the longest average response time.
	public class TRG_TopTransactionsIP : TRG_AnalysisIP
	{
		public override string ProcessInstruction(string AReportDir) =>
			Table((LraGlobals.Units.LraGlobals.GLra_SummaryDoc?.Transactions ?? new List<LraSummaryData.TTransactionSummary>()).OrderByDescending(T => T.Average).Take(5)
				.Select(T => new[] { T.Name, Lra_Functions.Units.Lra_Functions.FormatNumber(T.Average) }));
	}
}

namespace RG_TopTransacionsIP.Units
{
	public sealed class RG_TopTransacionsIP { }
}
