/*
 * Exposes a collection of results through the ILra_ResultManager COM interface. It keeps a TList
 * of TLraCOM_Result wrappers alongside an internal TLra_ResultMgr that holds the actual results.
 * The constructor configures the internal manager's data-collection defaults, creates the global
 * breakdown data module and the global session manager, and reads the data creation mode from
 * GeneralSettings.txt. Adding and deleting are bracketed by the session manager's
 * BeforeResultsChanged and AfterResultChanged calls. Imports are coordinated through the global
 * g_ImportFinishedEvent: it is reset while AddResult runs and set again afterwards, and
 * CancelDataImport waits on it. Dispose tears down the globals and the internal manager only if
 * construction completed.
 */
namespace AnalysisServerCOM_IMP
{
	using AnalysisServerCOM_TLB;
	using Borland.Delphi;
	using Borland.Vcl;
	using LraResult;
	using MyIniFiles;
	using PCLoggerFactory;
	using RCW_PCLogger;
	using sysutils = Borland.Vcl.Units.SysUtils;
	using System;
	using System.Reflection;
	using System.Runtime.InteropServices;

	[TUnitName(@"AnalysisServerCOM_IMP")]
	public partial class TLraCOM_ResultManager : ILra_ResultManager, IDisposable
	{
		protected internal bool Disposed_;

		/// <summary>
		/// Holds TLraCOM_Result wrappers. DeleteLra_Result removes the same index here and in the
		/// internal manager, so position k is expected to match the internal manager's k-th result.
		/// </summary>
		internal TList m_ResultList;
		internal TLra_ResultMgr m_InternalResultManager;
		/// <summary>
		/// Becomes true only once the constructor has run to its end. Dispose skips all teardown
		/// while it is false.
		/// </summary>
		internal bool m_bIsFullyInited;
		internal TPCLoggerSingleton m_pLogger;
		/// <summary>
		/// Public and assigned outside this class. DeleteLra_Result calls it, so it must be set
		/// before any delete.
		/// </summary>
		public TLra_AnalysisServerCOMInterface ServerComIntf;

		/// <summary>
		/// Imports the result at ResultPath into the internal manager, wraps it, appends the
		/// wrapper, and returns it through GetLra_Result. Any failure is rethrown as a new
		/// exception carrying the path and the machine name.
		/// </summary>
		[return: Borland.Delphi.IInterface()]
		protected internal object AddLra_Result([In] string ResultPath)
		{
			object result;
			m_pLogger.Log(LogLevel.LOG_DEBUG, @"TLraCOM_ResultManager.AddLra_Result has entered. Result path is " + ResultPath, "", -1);
			try
			{
				TLraCOM_Result newResult = new TLraCOM_Result();
				SessionMgr.Units.SessionMgr.GSessionMgr.BeforeResultsChanged();
				try
				{
					// The event is reset before the import, so a CancelDataImport issued meanwhile
					// blocks until the finally block sets it again.
					AnalysisServerCOM_IMP.Units.AnalysisServerCOM_IMP.g_ImportFinishedEvent.ResetEvent();
					newResult.m_Result = m_InternalResultManager.AddResult(ResultPath);
				}
				finally
				{
					// Runs even when AddResult throws. This releases any CancelDataImport waiter,
					// closes the progress display and balances BeforeResultsChanged.
					AnalysisServerCOM_IMP.Units.AnalysisServerCOM_IMP.g_ImportFinishedEvent.SetEvent();
					UIGeneralClasses.Units.UIGeneralClasses.CloseProgress();
					SessionMgr.Units.SessionMgr.GSessionMgr.AfterResultChanged();
				}
				// The wrapper is added only after a successful import, so a failed import leaves
				// m_ResultList unchanged.
				int index = m_ResultList.Add(newResult);
				result = GetLra_Result(index);
				m_pLogger.Log(LogLevel.LOG_DEBUG, @"TLraCOM_ResultManager.AddLra_Result has finished.", "", -1);
				return result;
			}
			catch (Exception E)
			{
				// Formats FAILED_TO_ANALYZE with the path, the local machine name and the original
				// message, and keeps the original exception as the inner exception.
				Exception AnalyzeError = new Exception(sysutils.Format(COMstrings.Units.COMstrings.FAILED_TO_ANALYZE, new object[] {
										 ResultPath, Lra_Functions.Units.Lra_Functions.GetLocalMachineName(), E.Message
								 }), E);
				m_pLogger.Log(LogLevel.LOG_ERROR, @"TLraCOM_ResultManager.AddLra_Result cannot be performed. Error description is " + AnalyzeError.Message, "", -1);
				result = null;
				throw AnalyzeError;
			}
		}
		object ILra_ResultManager.AddLra_Result(string ResultPath)
		{
			return AddLra_Result(ResultPath);
		}

		[return: Borland.Delphi.IInterface()]
		protected internal object GetLra_Result(int index)
		{
			object result;
			// No range check is made here; the index is passed straight to the TList.
			result = m_ResultList[index] as TLraCOM_Result;
			return result;
		}
		object ILra_ResultManager.GetLra_Result(int index)
		{
			return GetLra_Result(index);
		}

		protected internal int GetLra_ResultCount()
		{
			int result;
			result = m_ResultList.Count;
			// Logs the count at info level on every call.
			m_pLogger.Log(LogLevel.LOG_INFO, @"TLraCOM_ResultManager.GetLra_ResultCount returns - " + sysutils.IntToStr(m_ResultList.Count), "", -1);
			return result;
		}
		int ILra_ResultManager.GetLra_ResultCount()
		{
			return GetLra_ResultCount();
		}

		protected internal void DeleteLra_Result(int index)
		{
			try
			{
				m_pLogger.Log(LogLevel.LOG_DEBUG, @"TLraCOM_ResultManager.DeleteLra_Result has entered. Index is " + sysutils.IntToStr(index), "", -1);
				SessionMgr.Units.SessionMgr.GSessionMgr.BeforeResultsChanged();
				try
				{
					// The order is: clear the server's internal structures, delete the internal
					// result, then remove the wrapper at the same index. The removed wrapper is
					// not disposed.
					ServerComIntf.ClearInternalStructures();
					m_InternalResultManager.DeleteResult(index, false);
					m_ResultList.Delete(index);
				}
				finally
				{
					SessionMgr.Units.SessionMgr.GSessionMgr.AfterResultChanged();
				}
				m_pLogger.Log(LogLevel.LOG_DEBUG, @"TLraCOM_ResultManager.DeleteLra_Result has finished.", "", -1);
			}
			catch (Exception E)
			{
				m_pLogger.Log(LogLevel.LOG_ERROR, @"TLraCOM_ResultManager.DeleteLra_Result cannot be performed. Error description is " + E.Message, "", -1);
				throw;
			}
		}
		void ILra_ResultManager.DeleteLra_Result(int index)
		{
			DeleteLra_Result(index);
		}

		protected internal void CancelDataImport()
		{
			try
			{
				m_pLogger.Log(LogLevel.LOG_DEBUG, @"TLraCOM_ResultManager.CancelDataImport has entered.", "", -1);
				// Asks the running import to stop, then waits for g_ImportFinishedEvent for up to
				// 300 * 1000 milliseconds (300 seconds). The wait result is ignored, so the method
				// also returns normally on timeout.
				UIGeneralClasses.Units.UIGeneralClasses.StopDataImport();
				AnalysisServerCOM_IMP.Units.AnalysisServerCOM_IMP.g_ImportFinishedEvent.WaitFor(300 * 1000);
				m_pLogger.Log(LogLevel.LOG_DEBUG, @"TLraCOM_ResultManager.CancelDataImport has finished.", "", -1);
			}
			catch (Exception E)
			{
				m_pLogger.Log(LogLevel.LOG_ERROR, @"TLraCOM_ResultManager.CancelDataImport cannot be performed. Error description is " + E.Message, "", -1);
				throw;
			}
		}
		void ILra_ResultManager.CancelDataImport()
		{
			CancelDataImport();
		}

		protected internal int GetAnalysisProgress()
		{
			int result;
			// Reads the global progress value rather than anything stored in this object.
			result = UIGeneralClasses.Units.UIGeneralClasses.SMProgress;
			return result;
		}
		int ILra_ResultManager.GetAnalysisProgress()
		{
			return GetAnalysisProgress();
		}

		/// <summary>
		/// Returns the same instance this object frees in Dispose, so callers must not free it.
		/// </summary>
		public TLra_ResultMgr GetIntResultManager()
		{
			TLra_ResultMgr result = default;
			result = m_InternalResultManager;
			return result;
		}

		public TLraCOM_ResultManager()
		{
			// Set false before anything that can throw, so that Dispose after a failed
			// construction does nothing.
			m_bIsFullyInited = false;
			m_pLogger = PCLoggerFactory.TPCLoggerSingleton.GetInstance(PCLoggerFactory.TPCLoggerSingleton.TPCLoggerEntity.entSDK, AnalysisServerCOM_IMP.Units.AnalysisServerCOM_IMP.PCLOGGER_FOLDER_NAME);

			try
			{
				m_pLogger.Log(LogLevel.LOG_DEBUG, @"TLraCOM_ResultManager.Create has entered.", "", -1);
				m_ResultList = new TList();

				m_InternalResultManager = new TLra_ResultMgr(false);
				m_InternalResultManager.SummaryDataMode = false;
				m_InternalResultManager.TimeFormatCode = 2;
				{
					var resultMgr = m_InternalResultManager;
					resultMgr.DataCollectionInfo.AggIgnoreFields = @"Vuser ID";
					resultMgr.DataCollectionInfo.AggIgnoreUIFields = @"VuserID";
					resultMgr.DataCollectionInfo.BaseAggGran = 1;
					resultMgr.DataCollectionInfo.bAggOnTrnas = true;
					resultMgr.DataCollectionInfo.bAggOnDataPoints = true;
					resultMgr.DataCollectionInfo.bAggOnWeb = true;
					resultMgr.DataCollectionInfo.bAggOnMon = false;
					resultMgr.DataCollectionInfo.bAggOnErrors = false;
					resultMgr.DataCollectionInfo.bFilterEdges = false;
					resultMgr.DataCollectionInfo.iEdgeStartTime = 0;
					resultMgr.DataCollectionInfo.iEdgeEndTime = 84600;
					resultMgr.DataCollectionInfo.iWebGranu = 1;
					resultMgr.DataCollectionInfo.bUseAutoWebGranu = true;
					resultMgr.DataCollectionInfo.bAutoLoadConfigure = true;
					resultMgr.DataCollectionInfo.bUseAggregation = true;
					// Each constructed manager assigns new global instances here, replacing
					// whatever the globals held before. Dispose frees whatever they hold at that
					// time.
					BreakdownMgrData.Units.BreakdownMgrData.BreakdownMgrDataModule = new BreakdownMgrData.TBreakdownMgrDataModule(null);
					SessionMgr.Units.SessionMgr.GSessionMgr = new SessionMgr.TLra_SessionMgr();
					// The file name is appended directly to the returned directory path.
					string SettingsFilePath = Lra_Functions.Units.Lra_Functions.GetDatDirectoryPath() + @"GeneralSettings.txt";
					var InitDefaultsFile = new TMyMemIniFile(SettingsFilePath, false);
					int CreationMode;
					try
					{
						// Falls back to 1 when the section or key is absent. The ini object is
						// freed in the finally block even if the read throws.
						CreationMode = InitDefaultsFile.ReadInteger(@"General", @"ComServerDataCreationMode", 1);
					}
					finally
					{
						InitDefaultsFile.Free();
					}
					resultMgr.DataCollectionInfo.DataCreationMode = CreationMode;
				}
				// Reached only if every configuration step succeeded.
				m_bIsFullyInited = true;
				m_pLogger.Log(LogLevel.LOG_DEBUG, @"TLraCOM_ResultManager.Create finished.", "", -1);
			}
			catch (Exception E)
			{
				m_pLogger.Log(LogLevel.LOG_ERROR, @"TLraCOM_ResultManager.Create cannot be performed. Error description is " + E.Message, "", -1);
				throw;
			}
		}

		/// <summary>
		/// Frees the global session manager, the internal result manager and the global breakdown
		/// data module, in that order. If construction did not finish, it returns early without
		/// setting Disposed_, so a later call checks the flag again.
		/// </summary>
		public virtual void Dispose()
		{
			if (!Disposed_)
			{
				try
				{
					m_pLogger.Log(LogLevel.LOG_DEBUG, @"TLraCOM_ResultManager.Destroy has entered.", "", -1);
					if (!m_bIsFullyInited)
					{
						m_pLogger.Log(LogLevel.LOG_DEBUG, @"TLraCOM_ResultManager.Destroy is exiting. m_bIsFullyInited = False.", "", -1);
						return;
					}
					object sessionMgrObj;
					sessionMgrObj = SessionMgr.Units.SessionMgr.GSessionMgr;
					// FreeAndNil works on a local copy. Assigning the nil local back through `as`
					// is what clears the global itself.
					sysutils.FreeAndNil(ref sessionMgrObj);
					SessionMgr.Units.SessionMgr.GSessionMgr = sessionMgrObj as SessionMgr.TLra_SessionMgr;
					m_InternalResultManager.Free();
					object dataModuleObj = BreakdownMgrData.Units.BreakdownMgrData.BreakdownMgrDataModule;
					sysutils.FreeAndNil(ref dataModuleObj);
					BreakdownMgrData.Units.BreakdownMgrData.BreakdownMgrDataModule = dataModuleObj as BreakdownMgrData.TBreakdownMgrDataModule;
					m_pLogger.Log(LogLevel.LOG_DEBUG, @"TLraCOM_ResultManager.Destroy has finished.", "", -1);
				}
				catch (Exception E)
				{
					m_pLogger.Log(LogLevel.LOG_ERROR, @"TLraCOM_ResultManager.Destroy cannot be performed. Error description is " + E.Message, "", -1);
					throw;
				}
				// Set only after the teardown succeeds. If an exception is rethrown, Disposed_
				// stays false.
				Disposed_ = true;
			}
		}

		public void Free()
		{
			TObjectHelper.Free(this);
		}
		[return: Borland.Delphi.TAliasType(typeof(TClass))]
		public TClass ClassType()
		{
			return TObjectHelper.ClassType(this);
		}
		[TMethod(4u)]
		public static string ClassName(TLraCOM_ResultManager.MetaClass Self)
		{
			return TObjectHelper.ClassName(Self);
		}
		[TMethod(4u)]
		public static bool ClassNameIs(TLraCOM_ResultManager.MetaClass Self, [In] string Name)
		{
			return TObjectHelper.ClassNameIs(Self, Name);
		}
		[return: Borland.Delphi.TAliasType(typeof(TClass))]
		[TMethod(4u)]
		public static TClass ClassParent(TLraCOM_ResultManager.MetaClass Self)
		{
			return TObjectHelper.ClassParent(Self);
		}
		[TMethod(4u)]
		public static Type ClassInfo(TLraCOM_ResultManager.MetaClass Self)
		{
			return TObjectHelper.ClassInfo(Self);
		}
		[TMethod(4u)]
		public static bool InheritsFrom(TLraCOM_ResultManager.MetaClass Self, TClass AClass)
		{
			return TObjectHelper.InheritsFrom(Self, AClass);
		}
		[TMethod(4u)]
		public static MemberInfo MethodAddress(TLraCOM_ResultManager.MetaClass Self, [In] string AName)
		{
			return TObjectHelper.MethodAddress(Self, AName);
		}
		[TMethod(4u)]
		public static string MethodName(TLraCOM_ResultManager.MetaClass Self, MemberInfo ACode)
		{
			return TObjectHelper.MethodName(Self, ACode);
		}
		public object FieldAddress([In] string AName)
		{
			return TObjectHelper.FieldAddress(this, AName);
		}
		public void Dispatch(ref object Message)
		{
			TObjectHelper.Dispatch(this, ref Message);
		}

		/// <summary>
		/// Ensures the static members of Units.AnalysisServerCOM_IMP, including
		/// PCLOGGER_FOLDER_NAME and g_ImportFinishedEvent, are initialized before this class is
		/// used.
		/// </summary>
		static TLraCOM_ResultManager()
		{
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Units.AnalysisServerCOM_IMP).TypeHandle);
		}
	}
}
