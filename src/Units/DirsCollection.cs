using System.Collections.Generic;
using System.IO;

namespace DirsCollection
{
	using SysUtils = Borland.Vcl.Units.SysUtils;

	// The folders a session keeps beside its database, by name.
	public class TDirsCollection
	{
		private readonly LraResult.TLra_ResultMgr m_Owner;
		private readonly List<string> m_Names = new List<string>();

		public TDirsCollection(LraResult.TLra_ResultMgr AOwner)
		{
			m_Owner = AOwner;
		}

		/// <summary>
		/// The database's folder plus AName plus a separator. For example, a database at C:\S\a.db
		/// and AName "x" give C:\S\x\.
		/// </summary>
		public string GetDirPath(string AName) => SysUtils.ExtractFilePath(m_Owner.DataBasePath) + AName + "\\";

		// Creates the folder if needed and returns its path.
		public string AddDir(string AName)
		{
			// Each name is kept once, so Replicate copies each folder once however often it is
			// added.
			if (!m_Names.Contains(AName))
				m_Names.Add(AName);
			Directory.CreateDirectory(GetDirPath(AName));
			return GetDirPath(AName);
		}

		// Copies (or moves) the folders into ADestination, a folder path ending with a separator.
		public void Replicate(string ADestination, bool AMove)
		{
			foreach (string Name in m_Names)
			{
				string Source = GetDirPath(Name), Dest = ADestination + Name + "\\";
				// Skipped when the destination is the folder itself, since a move would then
				// delete what it copied, or when the folder was never created.
				if (Source == Dest || !Directory.Exists(Source))
					continue;
				Directory.CreateDirectory(Dest);
				// Subfolders are made first so empty ones are copied too; cutting Source.Length
				// off leaves the path below Source, because Source ends with a separator.
				foreach (string SubDir in Directory.GetDirectories(Source, "*", SearchOption.AllDirectories))
					Directory.CreateDirectory(Dest + SubDir.Substring(Source.Length));
				foreach (string FileName in Directory.GetFiles(Source, "*", SearchOption.AllDirectories))
					File.Copy(FileName, Dest + FileName.Substring(Source.Length), true);
				// The source is removed only after all of its files are copied.
				if (AMove)
					Directory.Delete(Source, true);
			}
		}
	}
}

namespace DirsCollection.Units
{
	public sealed class DirsCollection { }
}
