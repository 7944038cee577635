/*
 * Lists each distinct measurement the graphs show, skipping empty ones. Each row holds the
 * measurement's user-facing name and its description.
 */
using System.Linq;
using RG_AnalysisInterfaces;

namespace RG_MeasurementDescIP
{
	// The measurements the graphs show, with their descriptions.
	public class TRG_MeasurementDescIP : TRG_AnalysisIP
	{
		public override string ProcessInstruction(string AReportDir) =>
			Table(Charts.Select(C => C.GetChartDataObject().Measurement).Where(M => M != "").Distinct()
				.Select(M => new[] { UINames.GetUIName(M), UINames.GetDescription(M) }));
	}
}

namespace RG_MeasurementDescIP.Units
{
	public sealed class RG_MeasurementDescIP { }
}
