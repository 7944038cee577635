using MyIniFiles;

namespace FlowSettingsPersistency
{
	// The analysis flow's settings: the granularity (seconds) of a time graph whose definition names none.
	public class TFlowSettings
	{
		public int DefaultGranularity;
	}

	public class TFlowSettingsPersistency
	{
		public TFlowSettings CreateSettingsFromFile(TMyMemIniFile AIni) =>
			new TFlowSettings { DefaultGranularity = AIni.ReadInteger("FlowSettings", "DefaultGranularity", 5) };
	}
}

namespace FlowSettingsPersistency.Units
{
	public sealed class FlowSettingsPersistency { }
}
