using System;
using System.Globalization;
using System.IO;
using System.Text.RegularExpressions;

namespace Lra_Functions
{
	public delegate void TLogFunc(string AMessage);
}

namespace Lra_Functions.Units
{
	public sealed class Lra_Functions
	{
		public static TLogFunc g_LogFunc;
		public static int g_BaseMonitorsGran;
		public static bool COMServerMode;
		// The delimiter of the rows the database file holds, as the Jet text driver is set to use.
		public static char g_JetDelimiter = ',';

		public static string GetLocalMachineName() => Environment.MachineName;

		// The dat folder beside the server's assembly (where it was installed, not where a host copied it to).
		public static string GetDatDirectoryPath() =>
			Path.Combine(Path.GetDirectoryName(new Uri(typeof(Lra_Functions).Assembly.CodeBase).LocalPath), "dat") + Path.DirectorySeparatorChar;

		// A figure as the reports and the saved summary show it.
		public static string FormatNumber(double AValue) => AValue.ToString("0.###", CultureInfo.InvariantCulture);

		public static string GenerateUniqString(string ASeed) => Guid.NewGuid().ToString("N");

		/// <summary>
		/// ';' gives "Delimited(;)", the form SetJetDefaultDelimiter reads back.
		/// </summary>
		public static string GetJetFormat(char AListSeparator) => "Delimited(" + AListSeparator + ")";

		public static bool SetJetDefaultDelimiter(string AJetFormat)
		{
			// Only a single-character delimiter is taken. Anything else leaves g_JetDelimiter
			// unchanged and returns false.
			Match M = Regex.Match(AJetFormat, @"^Delimited\((.)\)$");
			if (M.Success)
				g_JetDelimiter = M.Groups[1].Value[0];
			return M.Success;
		}

		// Deletes the files of the graphs AFrom..ATo (Result<i>_Graph<j>.*) in ADirectory.
		public static void DeleteGraphFilesFromDirectory(string ADirectory, int AFrom, int ATo)
		{
			// A missing folder is a no-op.
			if (!Directory.Exists(ADirectory))
				return;
			foreach (string FileName in Directory.GetFiles(ADirectory, "Result*_Graph*.*"))
			{
				Match M = Regex.Match(Path.GetFileName(FileName), @"^Result\d+_Graph(\d+)\.");
				// AFrom and ATo are both included.
				if (M.Success && long.Parse(M.Groups[1].Value) >= AFrom && long.Parse(M.Groups[1].Value) <= ATo)
					File.Delete(FileName);
			}
		}
	}
}
