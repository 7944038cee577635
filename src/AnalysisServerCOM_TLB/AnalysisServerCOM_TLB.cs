/*
 * Declares the identifiers and interface contracts of a COM type library: fixed GUIDs for the
 * library, its COM classes and its interfaces, and six interfaces through which clients drive the
 * analysis server. A caller starts at ILra_AnalysisServerCOMInterface, whose two getters return
 * manager objects typed only as Object. Results added through ILra_ResultManager are then passed
 * into ILra_ReportManager to build ILra_Report graphs. The static constructor forces dependent
 * units to initialise first. Each IID constant repeats the Guid attribute of its interface, so the
 * two must change together.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using Borland.Delphi;
using Borland.Vcl;
using SLASupervisorInf;
using RCW_ReportGeneratorLib;
namespace AnalysisServerCOM_TLB.Units
{
	/// <summary>
	/// Holds only constants and GUID fields and has no instance members; its static constructor
	/// exists to fix the initialisation order of the units it depends on.
	/// </summary>
	public sealed class AnalysisServerCOM_TLB
	{
		/// <summary>
		/// Together with the library GUID below, the major and minor numbers identify which
		/// registered type library this code binds to.
		/// </summary>
		public const	byte AnalysisServerCOMMajorVersion = 1;

		public const	byte AnalysisServerCOMMinorVersion = 0;

		public static	Guid LIBID_AnalysisServerCOM = new Guid("{28D909D1-E5D6-11D2-85EE-0080C85A4741}");

		/// <summary>
		/// CLASS_ values identify COM classes and IID_ values identify interfaces; they are
		/// distinct GUIDs, so swapping one for the other when creating or querying an object fails.
		/// </summary>
		public static	Guid CLASS_LraCOM_Result = new Guid("{824B4002-D56E-11D2-85EF-0080C85A4741}");

		public static	Guid CLASS_LraCOM_Report = new Guid("{824B4004-D56E-11D2-85EF-0080C85A4741}");

		public static	Guid CLASS_LraCOM_ReportManager = new Guid("{824B4006-D56E-11D2-85EF-0080C85A4741}");

		public static	Guid CLASS_LraCOM_ResultManager = new Guid("{824B4008-D56E-11D2-85EF-0080C85A4741}");

		/// <summary>
		/// IID_ILra_Result carries the same value as the Guid attribute on ILra_Result below, and
		/// likewise for each IID here; changing one without the other makes interface lookup fail.
		/// </summary>
		public static	Guid IID_ILra_Result = new Guid("{28D909DA-E5D6-11D2-85EE-0080C85A4741}");

		public static	Guid IID_ILra_Report = new Guid("{28D909DC-E5D6-11D2-85EE-0080C85A4741}");

		public static	Guid IID_ILra_ReportManager = new Guid("{28D909D8-E5D6-11D2-85EE-0080C85A4741}");

		public static	Guid IID_ILra_ResultManager = new Guid("{28D909D6-E5D6-11D2-85EE-0080C85A4741}");

		public static	Guid IID_ILra_AnalysisServerCOMInterface = new Guid("{28D909D2-E5D6-11D2-85EE-0080C85A4741}");

		public static	Guid CLASS_Lra_AnalysisServerCOMInterface = new Guid("{28D909D4-E5D6-11D2-85EE-0080C85A4741}");

		public static	Guid IID_ILra_Statistics = new Guid("{3A6B32FF-1A0C-4820-B9D4-396509A39D7B}");

		public static	Guid CLASS_LraCOM_Statistics = new Guid("{4CD2B7A7-3B5D-48E1-8614-95BE8A9196CE}");

		/// <summary>
		/// Runs the type initialisers of every unit this one uses before its own hook, so their
		/// static state already exists when these GUIDs are first read; dropping a call could let
		/// that dependency initialise later than this class.
		/// </summary>
		static AnalysisServerCOM_TLB()
		{
			RuntimeHelpers.RunClassConstructor(typeof(Borland.Delphi.Units.System).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.Windows).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.ActiveX).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.Classes).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.Graphics).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.Variants).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(SLASupervisorInf.Units.SLASupervisorInf).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.ComObj).TypeHandle);
			// Called last so that any per-unit setup added to the hook sees its dependencies
			// already initialised; the hook is empty now.
			ThisClassStaticConstructor();
		}

		public static void ThisClassStaticConstructor() 
		{
		}
	}
}
namespace AnalysisServerCOM_TLB
{
	/// <summary>
	/// Root entry point: it returns the two managers and runs session and report operations keyed
	/// by workspace, session or report paths.
	/// </summary>
	[TUnitName("AnalysisServerCOM_TLB")]
	[Guid("28D909D2-E5D6-11D2-85EE-0080C85A4741")]
	public interface ILra_AnalysisServerCOMInterface
	{
		/// <summary>
		/// The result is marked as an interface pointer but typed as Object, so a caller must cast
		/// it to the manager interface it needs before use.
		/// </summary>
		[return : IInterface]
		Object GetLra_ResultManager();
		[return : IInterface]
		Object GetLra_ReportManager();
		/// <summary>
		/// [In] marshals the path into the call only; each session call reports back through its
		/// returned string.
		/// </summary>
		string SaveSession([In] string WorkSpacePath);
		string OpenSession([In] string WorkSpacePath);
		string NewSession([In] string WorkSpacePath);
		void CreateHtmlReport([In] string ReportPath, int BrowserType);
		void CreateSummaryData();
		int CheckVersion([In] string SessionPath);
		[Browsable(false)]
		RCW_ReportGeneratorLib.IRG_Facade ReportGenerator { get; [param: In] set; }
		void RegisterInstProcessors([In] IRG_Facade ReportGenerator);
		/// <summary>
		/// The result comes back through an out variant rather than a return value, so RetVal must
		/// be read after the call.
		/// </summary>
		void UpdateHtmlReportSummary([In] string HtmlReportFile, [In] string KeyName, [In] string KeyValue, [OleVariant] out Object RetVal);
		void CreateRichReports([In] string aTemplateName);
	}

	[TUnitName("AnalysisServerCOM_TLB")]
	[Guid("28D909DA-E5D6-11D2-85EE-0080C85A4741")]
	public interface ILra_Result
	{
		int GetDatabase();
		void Load([In] string ResultPath);
		string GetResultName();
		LraResult.TLra_Result GetResultObject();
		int GetSLAResult(double fromTime, double toTime);
		/// <summary>
		/// HRESULT-marked methods return the COM status code as an int, and the real results come
		/// back through out parameters, here the scenario start and end times.
		/// </summary>
		[return : HRESULT]
		int GetScenarioTime(out int StratTime, out int EndTime);
		TSLaSupervisorAbstract GetSlaSupervisor();
		void UpdateSlaSupervisor();
	}

	/// <summary>
	/// Per-graph operations: export to image or data files, measurement visibility, colour and
	/// scaling, time zooming and filtering, granularity, title and notes.
	/// </summary>
	[TUnitName("AnalysisServerCOM_TLB")]
	[Guid("28D909DC-E5D6-11D2-85EE-0080C85A4741")]
	public interface ILra_Report
	{
		[return : HRESULT]
		int GetGraphAsJPEG([In] string FileName, int Width, int Height, int LegendInGraph);
		string GetGraphTitle();
		int GetMeasurementCount();
		string GetMeasurementName(int index);
		/// <summary>
		/// Flags such as IsMeasurementShown, ShowIt and LegendInGraph are plain ints rather than
		/// bools.
		/// </summary>
		int IsMeasurementShown(int index);
		[return : HRESULT]
		int ShowMeasurement(int index, int ShowIt);
		int GetMeasurementColor(int index);
		int CanHideMeasurements();
		[return : HRESULT]
		int GetGraphAsGif([In] string FileName, int Width, int Height, int LegendInGraph);
		string GetDescription();
		[return : HRESULT]
		int GetAsData([In] string FilePath);
		string GetNotes();
		[return : HRESULT]
		int SetNotes([In] string NoteText);
		[return : HRESULT]
		int ZoomX(int from, int to_);
		/// <summary>
		/// Gran, Max and Min are outputs only, while TimeScale is passed by ref, so a value goes in
		/// and a possibly changed value comes out.
		/// </summary>
		[return : HRESULT]
		int GetGranularity(out int Gran, out int Max, out int Min, ref int TimeScale);
		WordBool GetType();
		WordBool IsXElapsedTime();
		[return : HRESULT]
		int SetGranularity(int NewGran, int TimeScale);
		[return : HRESULT]
		int GetStartEndTime(out int startT, out int endT);
		LRView.TLra_TabView GetReportObject();
		int GetReportID();
		string GetCustomData();
		void SetCustomData([In] string CustomData);
		[return : HRESULT]
		int SetGraphColors(int BackColor, int PanelColor, int LeftWallColor, int BottomWallColor);
		double GetScaleForMeasurement([In] string Name);
		[return : HRESULT]
		int SetScaleForMeasurement([In] string Name, double Scale);
		[return : HRESULT]
		int GetGraphAsPng([In] string FileName, int Width, int Height, int LegendInGraph);
		int Get3DPercent();
		void Set3DPercent(int lngPercent);
		void SetGraphTitle([In] string bsNewTitle);
		/// <summary>
		/// Returns all measurement data as a single OLE variant, so its layout is not checked by
		/// the compiler.
		/// </summary>
		[return : OleVariant]
		Object GetMeasurementsData();
		[return : HRESULT]
		int ApplyTimeFilter(int from, int to_);
	}

	/// <summary>
	/// Creates, lists, merges and deletes reports for results and keeps a global time and
	/// transaction filter.
	/// </summary>
	[TUnitName("AnalysisServerCOM_TLB")]
	[Guid("28D909D8-E5D6-11D2-85EE-0080C85A4741")]
	public interface ILra_ReportManager
	{
		int GetLra_ReportCount();
		[return : IInterface]
		Object GetLra_Report(int index);
		[return : IInterface]
		Object CreateLra_Report([In] ILra_Result ResultObj, [In] string DefFileName);
		/// <summary>
		/// Set and get form a pair: a start time, an end time and a transaction list string go in,
		/// and the same three come back through out parameters.
		/// </summary>
		[return : HRESULT]
		int SetGlobalFilter(int StratTime, int EndTime, [In] string TransactionsList);
		[return : HRESULT]
		int GetGlobalFilter(out int StartTime, out int EndTime, out string ShownTransactionList);
		[return : IInterface]
		Object CreateMergedGraph([In] string Name, int MergeType, [In] ILra_Report ReportObj1, [In] ILra_Report ReportObj2);
		string DeleteGraph([In] ILra_Report ReportObject);
		[return : HRESULT]
		int GetTransactionsList(out string TransactionsList, [In] ILra_Result ResultObj);
		string CreateOneExcel([In] string DirectoryPath, [In] string FileName, [In] ILra_Report ReportObject);
		string CreateAllExcels([In] string DirectoryPath);
		[return : IInterface]
		Object CreateStatistics();
		[return : IInterface]
		Object CreateLra_ReportFromDefFile([In] ILra_Result ResultObj, [In] string DefFileName);
	}

	/// <summary>
	/// Keeps an indexed collection of results: AddLra_Result loads one from a path,
	/// GetLra_ResultCount and GetLra_Result read it, and DeleteLra_Result removes one by index.
	/// </summary>
	[TUnitName("AnalysisServerCOM_TLB")]
	[Guid("28D909D6-E5D6-11D2-85EE-0080C85A4741")]
	public interface ILra_ResultManager
	{
		[return : IInterface]
		Object AddLra_Result([In] string ResultPath);
		int GetLra_ResultCount();
		[return : IInterface]
		Object GetLra_Result(int index);
		void DeleteLra_Result(int index);
		int GetAnalysisProgress();
		void CancelDataImport();
	}

	[TUnitName("AnalysisServerCOM_TLB")]
	[Guid("3A6B32FF-1A0C-4820-B9D4-396509A39D7B")]
	public interface ILra_Statistics
	{
		/// <summary>
		/// Arguments and result are OLE variants, so measurement names and values cross the COM
		/// boundary untyped, with the time range given as doubles.
		/// </summary>
		[return : OleVariant]
		Object GetMsrsCorrelatedValues([In] string DefFileNameBase, [In] string DefFileNameTo, [OleVariant] Object MsrNames, [OleVariant] Object BaseMsrValues, double FromTime, double ToTime);
	}
}
