/*
 * Imports load-test results into a session and keeps their transaction samples in a plain text
 * database with one section per result. AddResult(path) reads the result's name from its .lrr file
 * and parses samples from the .csv file beside it. It then gives the result the next id, writes
 * the samples to the database and copies any SLA configuration into that result's folder.
 * AddResult(ini, section) rebuilds a result from a workspace entry and reloads its samples from
 * the database. Both paths end in Register, which loads the SLA configuration, attaches the
 * supervisors and appends the result to the list. SaveMetaData rewrites the whole database from
 * that list, so a removal from the list reaches the file only when it runs.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using Borland.Vcl;
using ErrorsDataEnginePersistencyInf;
using FlowSettingsPersistency;
using LRTypes;
using MyIniFiles;
using SLASupervisorInf;

namespace LraResult
{
	using SysUtils = Borland.Vcl.Units.SysUtils;
	using Lra_Functions = Lra_Functions.Units.Lra_Functions;
	using UIGeneralClasses = UIGeneralClasses.Units.UIGeneralClasses;

	// One transaction sample of a result: when it started (seconds from the scenario's start), who ran it,
	// how long it took (seconds) and whether it passed.
	public struct TLra_Sample
	{
		public double Time;
		public string Vuser;
		public string Transaction;
		public double ResponseTime;
		public bool Passed;

		// AFields: Time, Vuser, Transaction, ResponseTime, Status (Pass or Fail).
		public static TLra_Sample Parse(string[] AFields) => new TLra_Sample
		{
			Time = double.Parse(AFields[0], CultureInfo.InvariantCulture),
			Vuser = AFields[1].Trim(),
			Transaction = AFields[2].Trim(),
			ResponseTime = double.Parse(AFields[3], CultureInfo.InvariantCulture),
			Passed = AFields[4].Trim() == "Pass"
		};

		/// <summary>
		/// The fields come in the order Parse reads them. The "R" format in the invariant culture
		/// lets Parse get back the same doubles.
		/// </summary>
		public string ToString(char ADelimiter) => string.Join(ADelimiter.ToString(), Time.ToString("R", CultureInfo.InvariantCulture), Vuser, Transaction,
			ResponseTime.ToString("R", CultureInfo.InvariantCulture), Passed ? "Pass" : "Fail");
	}

	public class TResultTime
	{
		public double RelativeTime;
	}

	public class TDataCollectionInfo
	{
		public string AggIgnoreFields, AggIgnoreUIFields;
		public int BaseAggGran = 1;
		public bool bAggOnTrnas, bAggOnDataPoints, bAggOnWeb, bAggOnMon, bAggOnErrors, bFilterEdges, bUseAutoWebGranu, bAutoLoadConfigure, bUseAggregation;
		public int iEdgeStartTime, iEdgeEndTime, iWebGranu, DataCreationMode;
	}

	/// <summary>
	/// An imported result. Father must be the TLra_ResultMgr, because ResultDBPath casts it to one;
	/// both AddResult overloads set it to the manager.
	/// </summary>
	public class TLra_Result
	{
		public object Father;
		/// <summary>
		/// Names this result's database section, Result&lt;id&gt;, and its SLARules&lt;id&gt;
		/// folder, so it must stay unique within a session.
		/// </summary>
		public int ResIdInDB;
		public string ResultName = "";
		public string ResultPath = "";
		/// <summary>
		/// The end of the latest sample, that is its Time plus its ResponseTime, in seconds from
		/// the scenario's start.
		/// </summary>
		public readonly TResultTime EndTime = new TResultTime();
		public List<TLra_Sample> Samples = new List<TLra_Sample>();
		public string SLAConfigString;
		public TSLaSupervisorAbstract SLASupervisor;
		public TErrorsDataSupervisor ErrorsDataSupervisor;

		// The folder of the session's database.
		public string ResultDBPath => SysUtils.ExtractFilePath(((TLra_ResultMgr)Father).DataBasePath);

		/// <summary>
		/// Writes the keys that AddResult(AIni, ASection) reads back; the two must stay in step.
		/// Samples are not written here, because they live in the database.
		/// </summary>
		public void SaveToFile(TMyMemIniFile AIni, string ASection)
		{
			AIni.WriteString(ASection, "Name", ResultName);
			AIni.WriteString(ASection, "Path", ResultPath);
			AIni.WriteInteger(ASection, "ResId", ResIdInDB);
			AIni.WriteFloat(ASection, "EndTime", EndTime.RelativeTime);
		}

		// The number of distinct Vusers with a sample in each AInterval seconds, by interval.
		public static Dictionary<long, int> GetRunningVusers(IEnumerable<TLra_Sample> ASamples, double AInterval) =>
			ASamples.GroupBy(S => (long)Math.Floor(S.Time / AInterval)).ToDictionary(G => G.Key, G => G.Select(S => S.Vuser).Distinct().Count());
	}

	// The results of a session. Their samples are kept in the session's database, a plain text file at
	// DataBasePath with a [Result<ResIdInDB>] section per result.
	public class TLra_ResultMgr
	{
		/// <summary>
		/// SaveToFile always writes this as VerNo. TLra_ConvertVersion compares a loaded
		/// workspace's WorkSpaceVersion against it.
		/// </summary>
		public const int WORKSPACE_VERSION = 10;
		/// <summary>
		/// After trimming, the first line of the .csv file must equal this or the import is
		/// rejected. The column order is the one TLra_Sample.Parse reads.
		/// </summary>
		private const string SAMPLES_HEADER = "Time,Vuser,Transaction,ResponseTime,Status";

		private readonly List<TLra_Result> m_Results = new List<TLra_Result>();
		/// <summary>
		/// The highest id handed out or loaded. An import uses this plus one and raises the counter
		/// only after the samples have parsed, so a failed import uses up no id.
		/// </summary>
		private int m_LastResId;
		public bool SummaryDataMode;
		public int TimeFormatCode;
		public readonly TDataCollectionInfo DataCollectionInfo = new TDataCollectionInfo();
		public string WorkSpacePath = "";
		public int WorkSpaceVersion = WORKSPACE_VERSION;
		public TFlowSettings FlowSettings;
		public global::SLASettings.TSLASettings SLASettings;
		public readonly global::DirsCollection.TDirsCollection DirsCollection;

		public TLra_ResultMgr(bool ASummaryDataMode)
		{
			SummaryDataMode = ASummaryDataMode;
			DirsCollection = new global::DirsCollection.TDirsCollection(this);
		}

		/// <summary>
		/// The workspace path with its extension swapped, e.g. C:\w\Run.lra gives C:\w\Run.mdb.
		/// </summary>
		public string DataBasePath => SysUtils.ChangeFileExt(WorkSpacePath, ".mdb");

		// The session's new database: setting it creates the empty file.
		public string TempPath
		{
			set
			{
				// Creates the file only when it is missing, so an existing database is never
				// truncated. The value itself is not kept.
				if (value != "" && !File.Exists(value))
					File.WriteAllText(value, "");
			}
		}

		public int GetResultCount() => m_Results.Count;

		public TLra_Result GetResult(int AIndex) => m_Results[AIndex];

		// Imports the result whose .lrr is AResultPath (its samples are in the .csv beside it).
		public TLra_Result AddResult(string AResultPath)
		{
			UIGeneralClasses.StartDataImport();
			if (!File.Exists(AResultPath))
				throw new FileNotFoundException("The result file does not exist.", AResultPath);
			string Name = new TMyMemIniFile(AResultPath, false).ReadString("General", "Name", "");
			string SamplesFile = SysUtils.ChangeFileExt(AResultPath, ".csv");
			string[] Lines = File.Exists(SamplesFile) ? File.ReadAllLines(SamplesFile) : new string[0];
			// Rejects a result when its name is empty, when the .csv file is missing or empty, or
			// when the header differs.
			if (Name == "" || Lines.Length == 0 || Lines[0].Trim() != SAMPLES_HEADER)
				throw new ELra_DataException(AResultPath + " is not a result.");
			TLra_Result Result = new TLra_Result { Father = this, ResIdInDB = m_LastResId + 1, ResultName = Name, ResultPath = AResultPath };
			// Starts at 1 to skip the header. Progress is integer math, e.g. 500 lines at I = 250
			// gives 50, and it stays below 100 inside the loop. Blank lines are skipped.
			for (int I = 1; I < Lines.Length; I++)
			{
				UIGeneralClasses.UpdateDataImport(100 * I / Lines.Length);
				if (Lines[I].Trim() != "")
					Result.Samples.Add(TLra_Sample.Parse(Lines[I].Split(',')));
			}
			// For example, samples (Time 10, ResponseTime 2.5) and (11, 0.4) give 12.5. With no
			// samples, DefaultIfEmpty makes it 0 instead of Max throwing.
			Result.EndTime.RelativeTime = Result.Samples.Select(S => S.Time + S.ResponseTime).DefaultIfEmpty(0).Max();
			m_LastResId++;
			// Loads the whole database, replaces only this result's section and flushes it, so the
			// other results' sections are kept.
			TMyMemIniFile DataBase = new TMyMemIniFile(DataBasePath, false);
			WriteToDataBase(Result, DataBase);
			DataBase.UpdateFile();
			// The SLAConfiguration.xml file beside the .lrr is copied, overwriting, into the
			// SLARules<id> folder, which is where Register then reads it from.
			string SLAConfigFile = SysUtils.ExtractFilePath(AResultPath) + "SLAConfiguration.xml";
			if (File.Exists(SLAConfigFile))
				File.Copy(SLAConfigFile, DirsCollection.AddDir("SLARules" + Result.ResIdInDB) + "SLAConfiguration.xml", true);
			UIGeneralClasses.UpdateDataImport(100);
			return Register(Result);
		}

		// Adds the result that ASection of a workspace file describes, with its samples from the database.
		public TLra_Result AddResult(TMyMemIniFile AIni, string ASection)
		{
			TLra_Result Result = new TLra_Result
			{
				Father = this,
				ResIdInDB = AIni.ReadInteger(ASection, "ResId", 0),
				ResultName = AIni.ReadString(ASection, "Name", ""),
				ResultPath = AIni.ReadString(ASection, "Path", "")
			};
			// EndTime is taken as saved in the workspace rather than computed again from the
			// samples.
			Result.EndTime.RelativeTime = AIni.ReadFloat(ASection, "EndTime", 0);
			// Keeps the counter at least as high as any loaded id, so a later import cannot reuse
			// one.
			m_LastResId = Math.Max(m_LastResId, Result.ResIdInDB);
			// A result whose section is missing from the database gets zero samples, because the
			// Samples count defaults to 0.
			ReadFromDataBase(Result, new TMyMemIniFile(DataBasePath, false));
			return Register(Result);
		}

		private TLra_Result Register(TLra_Result AResult)
		{
			string SLAConfigFile = DirsCollection.AddDir("SLARules" + AResult.ResIdInDB) + "SLAConfiguration.xml";
			if (File.Exists(SLAConfigFile))
				AResult.SLAConfigString = File.ReadAllText(SLAConfigFile);
			// A supervisor is created when there are no SLA settings or they are enabled.
			// Otherwise SLASupervisor stays null, and users of it must allow for that.
			if (SLASettings == null || SLASettings.IsEnabled)
				AResult.SLASupervisor = new global::SLASupervisor.TSLASupervisor(AResult);
			AResult.ErrorsDataSupervisor = new TErrorsDataSupervisor(AResult);
			m_Results.Add(AResult);
			return AResult;
		}

		private static void WriteToDataBase(TLra_Result AResult, TMyMemIniFile ADataBase)
		{
			string Section = "Result" + AResult.ResIdInDB;
			// The section is erased first, so a result that now has fewer samples leaves no stale
			// S<i> keys behind.
			ADataBase.EraseSection(Section);
			ADataBase.WriteString(Section, "Name", AResult.ResultName);
			ADataBase.WriteInteger(Section, "Samples", AResult.Samples.Count);
			for (int I = 0; I < AResult.Samples.Count; I++)
				ADataBase.WriteString(Section, "S" + I, AResult.Samples[I].ToString(Lra_Functions.g_JetDelimiter));
		}

		private static void ReadFromDataBase(TLra_Result AResult, TMyMemIniFile ADataBase)
		{
			string Section = "Result" + AResult.ResIdInDB;
			// Replaces the result's sample list with a new one built from the Samples count and
			// the S<i> rows. The delimiter must match the one used when the rows were written.
			AResult.Samples = Enumerable.Range(0, ADataBase.ReadInteger(Section, "Samples", 0))
				.Select(I => TLra_Sample.Parse(ADataBase.ReadString(Section, "S" + I, "").Split(Lra_Functions.g_JetDelimiter))).ToList();
		}

		// Removes the result from the session; AUpdateDataBase also drops its samples from the database now.
		public void DeleteResult(int AIndex, bool AUpdateDataBase)
		{
			// AIndex follows the order of registration. Without AUpdateDataBase, the result's
			// section stays in the database until the next SaveMetaData.
			m_Results.RemoveAt(AIndex);
			if (AUpdateDataBase)
				SaveMetaData();
		}

		/// <summary>
		/// Copies the database, overwriting the target. Any exception gives false instead of being
		/// thrown.
		/// </summary>
		public bool ReplicateDataBase(string ANewDataBasePath)
		{
			try
			{
				File.Copy(DataBasePath, ANewDataBasePath, true);
				return true;
			}
			catch (Exception)
			{
				return false;
			}
		}

		public void ReplicateDirs(string ALraFileName, bool AMove) => DirsCollection.Replicate(SysUtils.ExtractFilePath(ALraFileName), AMove);

		// Writes the session's results into the database, which then holds them and no others.
		public void SaveMetaData()
		{
			// Every section is erased, not only those of results, before each listed result is
			// written back in list order.
			TMyMemIniFile DataBase = new TMyMemIniFile(DataBasePath, false);
			TStringList Sections = new TStringList();
			DataBase.ReadSections(Sections);
			for (int I = 0; I < Sections.Count; I++)
				DataBase.EraseSection(Sections[I]);
			m_Results.ForEach(R => WriteToDataBase(R, DataBase));
			DataBase.UpdateFile();
		}

		// Reads the results' samples again from the database at DataBasePath.
		public void ReConnectToDataBase()
		{
			TMyMemIniFile DataBase = new TMyMemIniFile(DataBasePath, false);
			m_Results.ForEach(R => ReadFromDataBase(R, DataBase));
		}

		public void ReadFromFile(TMyMemIniFile AIni)
		{
			// A workspace without VerNo reads as version 0, so IsWorkSpaceLatestVersion is false
			// for it. LastResId keeps its current value when the key is absent.
			WorkSpaceVersion = AIni.ReadInteger("Workspace", "VerNo", 0);
			m_LastResId = AIni.ReadInteger("Workspace", "LastResId", m_LastResId);
		}

		public void SaveToFile(TMyMemIniFile AIni)
		{
			// Writes the current version, not the WorkSpaceVersion that was loaded.
			AIni.WriteInteger("Workspace", "VerNo", WORKSPACE_VERSION);
			AIni.WriteInteger("Workspace", "LastResId", m_LastResId);
		}

		// Writes each result's SLA configuration into its SLARules<ResIdInDB> folder.
		public void UpdateSLAConfiguration()
		{
			// Results without a configuration are skipped, and existing files are overwritten.
			foreach (TLra_Result Result in m_Results.Where(R => R.SLAConfigString != null))
				File.WriteAllText(DirsCollection.AddDir("SLARules" + Result.ResIdInDB) + "SLAConfiguration.xml", Result.SLAConfigString);
		}

		/// <summary>
		/// Only empties the list; the database file and the folders are left untouched.
		/// </summary>
		public void Free() => m_Results.Clear();
	}
}

namespace LraResult.Units
{
	public sealed class LraResult { }
}
