using System.Collections;

namespace SLAThresholds
{
	// The most a rule allows (ThresholdValue) while the load is in StartLoadValue..EndLoadValue.
	public class SLAThreshold
	{
		public double StartLoadValue, EndLoadValue, ThresholdValue;
	}

	public class SLAThresholdsContainer
	{
		public readonly ArrayList ThresholdsCollection = new ArrayList();
	}
}

namespace SLAThresholds.Units
{
	public sealed class SLAThresholds { }
}
