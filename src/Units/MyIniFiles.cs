/*
 * Holds an ini file in memory as a dictionary of sections, each a dictionary of strings, and both
 * levels use the comparer chosen at construction. Reads return the default when the section, the
 * key or the parse is missing. Writes change only memory until UpdateFile rewrites the whole file.
 * Numbers use the invariant culture, and booleans are stored as 1 and 0.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using Borland.Vcl;

namespace MyIniFiles
{
	// An ini file held in memory: read from the file when it exists, written back by UpdateFile.
	public class TMyMemIniFile
	{
		private readonly string m_FileName;
		private readonly StringComparer m_Comparer;
		private readonly Dictionary<string, Dictionary<string, string>> m_Sections;

		public TMyMemIniFile(string AFileName, bool ACaseSensitive)
		{
			m_FileName = AFileName;
			m_Comparer = ACaseSensitive ? StringComparer.Ordinal : StringComparer.OrdinalIgnoreCase;
			m_Sections = new Dictionary<string, Dictionary<string, string>>(m_Comparer);
			// A missing file gives an empty ini, and UpdateFile creates the file later.
			if (!File.Exists(AFileName))
				return;
			Dictionary<string, string> Section = null;
			foreach (string Line in File.ReadAllLines(AFileName))
			{
				string S = Line.Trim();
				// A [name] line opens or reopens a section. Key=value lines count only after a
				// header and with a non-empty key, and lines starting with ; are skipped. The
				// value keeps its leading spaces, so "a = b" stores " b", and a repeated key keeps
				// its last value.
				if (S.StartsWith("[") && S.EndsWith("]"))
					Section = GetSection(S.Substring(1, S.Length - 2), true);
				else if (Section != null && S.IndexOf('=') > 0 && !S.StartsWith(";"))
					Section[S.Substring(0, S.IndexOf('=')).Trim()] = S.Substring(S.IndexOf('=') + 1);
			}
		}

		private Dictionary<string, string> GetSection(string ASection, bool ACreate)
		{
			// Returns null for an unknown section unless ACreate is set.
			if (!m_Sections.TryGetValue(ASection, out Dictionary<string, string> Result) && ACreate)
				m_Sections[ASection] = Result = new Dictionary<string, string>(m_Comparer);
			return Result;
		}

		public string ReadString(string ASection, string AIdent, string ADefault)
		{
			Dictionary<string, string> Section = GetSection(ASection, false);
			return Section != null && Section.TryGetValue(AIdent, out string Value) ? Value : ADefault;
		}

		/// <summary>
		/// Empty or non-numeric text, such as "5s", gives ADefault.
		/// </summary>
		public int ReadInteger(string ASection, string AIdent, int ADefault) =>
			int.TryParse(ReadString(ASection, AIdent, ""), NumberStyles.Integer, CultureInfo.InvariantCulture, out int Value) ? Value : ADefault;

		public double ReadFloat(string ASection, string AIdent, double ADefault) =>
			double.TryParse(ReadString(ASection, AIdent, ""), NumberStyles.Float, CultureInfo.InvariantCulture, out double Value) ? Value : ADefault;

		/// <summary>
		/// Any non-zero integer reads as true, and text such as "true" gives ADefault.
		/// </summary>
		public bool ReadBool(string ASection, string AIdent, bool ADefault) => ReadInteger(ASection, AIdent, ADefault ? 1 : 0) != 0;

		public void WriteString(string ASection, string AIdent, string AValue) => GetSection(ASection, true)[AIdent] = AValue;

		public void WriteInteger(string ASection, string AIdent, int AValue) => WriteString(ASection, AIdent, AValue.ToString(CultureInfo.InvariantCulture));

		/// <summary>
		/// The "R" format lets ReadFloat get back the same double.
		/// </summary>
		public void WriteFloat(string ASection, string AIdent, double AValue) => WriteString(ASection, AIdent, AValue.ToString("R", CultureInfo.InvariantCulture));

		public void WriteBool(string ASection, string AIdent, bool AValue) => WriteString(ASection, AIdent, AValue ? "1" : "0");

		public void ReadSection(string ASection, TStrings AStrings)
		{
			AStrings.Clear();
			foreach (string Key in GetSection(ASection, false)?.Keys ?? (IEnumerable<string>)new string[0])
				AStrings.Add(Key);
		}

		public void ReadSections(TStrings AStrings)
		{
			AStrings.Clear();
			foreach (string Section in m_Sections.Keys)
				AStrings.Add(Section);
		}

		public void EraseSection(string ASection) => m_Sections.Remove(ASection);

		/// <summary>
		/// Comment lines and erased sections are not written back.
		/// </summary>
		public void UpdateFile()
		{
			using (StreamWriter Writer = new StreamWriter(m_FileName))
				foreach (KeyValuePair<string, Dictionary<string, string>> Section in m_Sections)
				{
					Writer.WriteLine("[" + Section.Key + "]");
					foreach (KeyValuePair<string, string> Pair in Section.Value)
						Writer.WriteLine(Pair.Key + "=" + Pair.Value);
					Writer.WriteLine();
				}
		}

		public void Free() => m_Sections.Clear();
	}
}

namespace MyIniFiles.Units
{
	public sealed class MyIniFiles { }
}
