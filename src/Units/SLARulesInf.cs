namespace SLARulesInf
{
	// A rule on the response time of the transaction it is named by.
	public interface ISLARuleDef
	{
		string Name { get; }
	}

	public interface ISLARuleResult
	{
		// The average response time while the load was in AStartLoad..AEndLoad (-1: no lower end,
		// -2: no upper end), or -1 when there was no sample then.
		object GetActualResult(double AStartLoad, double AEndLoad);
	}
}

namespace SLARulesInf.Units
{
	public sealed class SLARulesInf { }
}
