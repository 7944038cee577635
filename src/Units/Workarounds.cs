namespace Workarounds.Units
{
	public sealed class Workarounds
	{
		// The tail of S from the last AChar on, or null when S has none.
		public static string AnsiStrRScan(string S, char AChar)
		{
			int I = S.LastIndexOf(AChar);
			return I < 0 ? null : S.Substring(I);
		}

		// The tail of S from the first ASubStr on, or null when S has none.
		public static string AnsiStrPos(string S, string ASubStr)
		{
			int I = S.IndexOf(ASubStr, System.StringComparison.Ordinal);
			return I < 0 ? null : S.Substring(I);
		}
	}
}
