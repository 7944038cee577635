using System;

namespace UIGeneralClasses.Units
{
	// Progress of the running operation; the COM server has no window, so progress is only a value.
	public sealed class UIGeneralClasses
	{
		public static int SMProgress = 100;
		private static volatile bool m_bStopDataImport;

		public static void UpdateProgressSilentMode(int AProgress) => SMProgress = AProgress;

		public static void CloseProgress() => SMProgress = 100;

		public static void StopDataImport() => m_bStopDataImport = true;

		public static void StartDataImport()
		{
			m_bStopDataImport = false;
			SMProgress = 0;
		}

		// Reports the import's progress; throws when the import was asked to stop.
		public static void UpdateDataImport(int AProgress)
		{
			if (m_bStopDataImport)
				throw new OperationCanceledException("The data import was stopped.");
			SMProgress = AProgress;
		}
	}
}
