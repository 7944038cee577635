/*
 * Maps the engine's internal names to the names and descriptions shown to users. Both come from
 * two ini sections and are held in dictionaries, and a shared instance lives in GLra_UINamesMap. A
 * missing name comes back unchanged, and a missing description comes back empty.
 */
using System.Collections.Generic;
using Borland.Vcl;
using MyIniFiles;

namespace Lra_UINamesMap
{
	// The names and descriptions the user sees for the engine's internal names ([UINames], [Descriptions]).
	public class TLra_UINamesMap
	{
		public readonly Dictionary<string, string> Names = new Dictionary<string, string>();
		private readonly Dictionary<string, string> m_Descriptions = new Dictionary<string, string>();

		public void LoadFromIni(string AFileName)
		{
			TMyMemIniFile Ini = new TMyMemIniFile(AFileName, false);
			Load(Ini, "UINames", Names);
			Load(Ini, "Descriptions", m_Descriptions);
			Ini.Free();
		}

		private static void Load(TMyMemIniFile AIni, string ASection, Dictionary<string, string> AMap)
		{
			TStringList Keys = new TStringList();
			AIni.ReadSection(ASection, Keys);
			// Clearing makes a reload drop entries gone from the file, and a missing section
			// leaves the map empty.
			AMap.Clear();
			for (int I = 0; I < Keys.Count; I++)
				AMap[Keys[I]] = AIni.ReadString(ASection, Keys[I], Keys[I]);
		}

		/// <summary>
		/// Dictionary lookups are case-sensitive, so "Hits" and "hits" are different names.
		/// </summary>
		public string GetUIName(string AName) => Names.TryGetValue(AName, out string Result) ? Result : AName;

		public string GetDescription(string AName) => m_Descriptions.TryGetValue(AName, out string Result) ? Result : "";
	}
}

namespace Lra_UINamesMap.Units
{
	public sealed class Lra_UINamesMap
	{
		public static readonly global::Lra_UINamesMap.TLra_UINamesMap GLra_UINamesMap = new global::Lra_UINamesMap.TLra_UINamesMap();
	}
}
