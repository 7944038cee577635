using System.Linq;
using RG_AnalysisInterfaces;

namespace RG_TerminologyIP
{
	// The user interface's names of the engine's terms.
	public class TRG_TerminologyIP : TRG_AnalysisIP
	{
		public override string ProcessInstruction(string AReportDir) =>
			Table(UINames.Names.Select(P => new[] { P.Key, P.Value }));
	}
}

namespace RG_TerminologyIP.Units
{
	public sealed class RG_TerminologyIP { }
}
