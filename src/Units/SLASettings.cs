namespace SLASettings
{
	public class TSLASettings
	{
		// When false, imported results get no SLA supervisor.
		public bool IsEnabled = true;
	}
}

namespace SLASettings.Units
{
	public sealed class SLASettings { }
}
