/*
 * Exposes an analysis session to COM clients: it creates a new session in a temporary database,
 * opens a saved session from its .lra file, saves the session in place or to a new folder, builds
 * HTML and template-based reports, and tears everything down. Each interface member is an explicit
 * implementation that forwards to a protected internal method of the same name, and nearly every
 * method logs entry and exit, then logs and rethrows any exception. The methods share state: the
 * session folder, the temp database path, the unsaved flag, the summary document (mirrored into a
 * global), and the result and report managers. Changes to results are bracketed by
 * BeforeResultsChanged and AfterResultChanged on the global session manager. The constructor must
 * finish before Dispose does any work, and NewSession or OpenSession must set the session folder
 * before SaveSession can succeed.
 */
using System;
using SysUtils = Borland.Vcl.Units.SysUtils;
using Windows = Borland.Vcl.Units.Windows;
using FileCtrl = Borland.Vcl.Units.FileCtrl;
using AnalysisServerCOM_TLB;
using RCW_ReportGeneratorLib;

namespace AnalysisServerCOM_IMP
{
	using COMstrings = COMstrings.Units.COMstrings;
	using Lra_Functions = Lra_Functions.Units.Lra_Functions;
	using LraConstants = LraConstants.Units.LraConstants;
	using UIGeneralClasses = UIGeneralClasses.Units.UIGeneralClasses;
	using SessionMgr = SessionMgr.Units.SessionMgr;
	using Workarounds = Workarounds.Units.Workarounds;

	[Borland.Delphi.TUnitName("AnalysisServerCOM_IMP")]
	public partial class TLra_AnalysisServerCOMInterface : ILra_AnalysisServerCOMInterface, IDisposable
	{
		/// <summary>
		/// Releases the summary document. Its chart factory is cleared before the document is
		/// freed, and assigning null goes through the SummaryDoc property, so the global copy is
		/// cleared as well.
		/// </summary>
		public void ClearInternalStructures()
		{
			try
			{
				m_pLogger.Log(RCW_PCLogger.LogLevel.LOG_DEBUGINFO, "TLra_AnalysisServerCOMInterface.ClearInternalStructures has entered.", "", -1);
				// A null summary is a normal state, for example before CreateSummaryData or
				// OpenWorkspace has run, so the method does nothing in that case.
				if (SummaryDoc != null)
				{
					if (SummaryDoc.ChartFactory != null)
						SummaryDoc.ChartFactory.Clear();
					SummaryDoc.Free();
					SummaryDoc = null;
				}
				m_pLogger.Log(RCW_PCLogger.LogLevel.LOG_DEBUGINFO, "TLra_AnalysisServerCOMInterface.ClearInternalStructures has finished.", "", -1);
			}
			catch (Exception E)
			{
				m_pLogger.Log(RCW_PCLogger.LogLevel.LOG_ERROR, "TLra_AnalysisServerCOMInterface.ClearInternalStructures cannot be performed. Error description is " + E.Message, "", -1);
				throw;
			}
		}
		
		/// <summary>
		/// Builds an HTML report with one report-generator object per report tab. Chart tabs first
		/// have their series and legend data prepared. With no results or no reports it returns
		/// without writing anything.
		/// </summary>
		protected internal void CreateHtmlReport(string ReportPath, int BrowserType)
		{
			LRView.TLra_TabView tabView;
			int i;
			LraReportGen.TLra_ReportGen ReportGenInst;
			string BrowserTypeStr ;
			int counter;
			
			try
			{
				m_pLogger.Log(RCW_PCLogger.LogLevel.LOG_DEBUGINFO, "TLra_AnalysisServerCOMInterface.CreateHtmlReport has entered. ReportPath is " + ReportPath, "", -1);
				// Both counts must be at least one. Otherwise the method exits quietly and the
				// caller gets no error and no file.
				if( (m_ResultManager.GetLra_ResultCount() < 1) || (m_ReportManager.GetLra_ReportCount() < 1) )
				{
					m_pLogger.Log(RCW_PCLogger.LogLevel.LOG_DEBUGINFO, "TLra_AnalysisServerCOMInterface.CreateHtmlReport is exiting.", "", -1);
					return ;
				}
				
				ReportGenInst =  new LraReportGen.TLra_ReportGen();

				for(counter = 0; counter <= m_ReportManager.GetLra_ReportCount() - 1; counter ++)
				{
					tabView = m_ReportManager.GetTabViewFromReport(counter);
					
					if ( tabView.HasChartDocument() )
					{
						// Runs before the series array is read on the next line, so the legend
						// matrices are built from whatever series this call leaves on the chart
						// data object.
						tabView.GetChartDocument().CopyColumnsToSeriesInfos();
						LraSeries.TLra_SeriesInfo[] seriesInfos = tabView.GetChartDocument().GetChartDataObject().SeriesInfoArray;
						// A null series array gives an upper bound of -1, so the loop body never
						// runs; an array of 3 runs it for indexes 0, 1 and 2.
						for(i = 0; i <= ((seriesInfos == null) ? - 1 : seriesInfos.Length - 1); i++)
						{
							tabView.GetChartDocument().GetChartDataObject().SeriesInfoArray[i].CreateLegendMatrix();
						}
					}
					
					ReportGenInst.AddReportGenObj(new LraReportGen.TLra_ReportGenObj(tabView));
				}
				
				// Only the value 1 selects "NC"; 0, 2 or any other number falls through to "IE".
				if(BrowserType == 1)
					BrowserTypeStr = "NC";
				else
					BrowserTypeStr = "IE";
				
				// SummaryDoc may still be null here if neither CreateSummaryData nor OpenWorkspace
				// has run, and it is passed on as is.
				ReportGenInst.SetSummaryDoc(SummaryDoc);
				ReportGenInst.CreateReport(LraReportGen.TReportType.GRA, ReportPath, false, BrowserTypeStr);
				m_pLogger.Log(RCW_PCLogger.LogLevel.LOG_DEBUGINFO, "TLra_AnalysisServerCOMInterface.CreateHtmlReport has finished.", "", -1);
			}
			catch (Exception E)
			{
				m_pLogger.Log(RCW_PCLogger.LogLevel.LOG_ERROR, "TLra_AnalysisServerCOMInterface.CreateHtmlReport cannot be performed. Error description is " + E.Message, "", -1);
				throw;
			}
		}
		
		/// <summary>
		/// COM entry point; like the other explicit interface members below, it only forwards to
		/// the protected internal method so both paths share one body.
		/// </summary>
		void ILra_AnalysisServerCOMInterface.CreateHtmlReport(string ReportPath, int BrowserType)
		{
			this.CreateHtmlReport(ReportPath, BrowserType);
		}
		
		/// <summary>
		/// Prepares the summary page from the first result. The document is created only if none
		/// exists yet, while the chart factory, data source and refresh are reapplied on every
		/// call.
		/// </summary>
		protected internal void CreateSummaryData()
		{
			try
			{
				m_pLogger.Log(RCW_PCLogger.LogLevel.LOG_DEBUGINFO, "TLra_AnalysisServerCOMInterface.CreateSummaryData has entered.", "", -1);
				// Moves the silent-mode progress indicator to 80 before the summary work starts.
				UIGeneralClasses.UpdateProgressSilentMode(80);
				String sFileName = LraSummaryData.TLra_SummaryData.GetTemplateSummaryASCFile(m_ResultManager.GetIntResultManager());				
				
				// A summary that already exists, such as the one OpenWorkspace builds, is reused
				// rather than rebuilt from the template file name computed above.
				if(SummaryDoc == null)
				    SummaryDoc = new LraSummaryData.TLra_SummaryData( m_ResultManager.GetIntResultManager().GetResult(0), sFileName );
				
				// Reassigned on every call, so the summary always uses the report manager's
				// current chart factory.
				SummaryDoc.ChartFactory = m_ReportManager.ChartViewFactory.ChartFactory;
				SummaryDoc.SetDataSource();
				SummaryDoc.Refresh();
				m_pLogger.Log(RCW_PCLogger.LogLevel.LOG_DEBUGINFO, "TLra_AnalysisServerCOMInterface.CreateSummaryData has finished.", "", -1);
			}
			catch (Exception E)
			{
				m_pLogger.Log(RCW_PCLogger.LogLevel.LOG_ERROR, "TLra_AnalysisServerCOMInterface.CreateSummaryData cannot be performed. Error description is " + E.Message, "", -1);
				throw;
			}
		}
		
		void ILra_AnalysisServerCOMInterface.CreateSummaryData()
		{
			this.CreateSummaryData();
		}
		
		/// <summary>
		/// Checks the version stored in the .lra file that sits next to SessionPath. Returns -2 for
		/// an empty path or a missing .lra file, -1 when the stored version is below 10, and 0
		/// otherwise.
		/// </summary>
		protected internal int CheckVersion(string SessionPath)
		{
			int result;
			
			try
			{
				m_pLogger.Log(RCW_PCLogger.LogLevel.LOG_DEBUGINFO, "TLra_AnalysisServerCOMInterface.CheckVersion has entered. SessionPath is " + SessionPath, "", -1);
				// -2 is the default result and stays when the .lra file does not exist, because
				// only the FileExists branch changes it.
				result = -2;
				if(SessionPath == "")
				{
					m_pLogger.Log(RCW_PCLogger.LogLevel.LOG_ERROR, "TLra_AnalysisServerCOMInterface.CheckVersion is exiting." + 
					                        " (WorkSpacePathString = '). It returns " + SysUtils.IntToStr(result), "", -1);
					return result;
				}
				
				// Only the extension is swapped, so "C:\S\Run1.mdb" is checked as "C:\S\Run1.lra".
				string lraFile = SysUtils.ChangeFileExt(SessionPath, ".lra");
				if (SysUtils.FileExists(lraFile))
				{
					MyIniFiles.TMyMemIniFile LraFileIni = new MyIniFiles.TMyMemIniFile(lraFile, false);
					// A missing Workspace/VerNo key reads as 0, so such a file is reported as old
					// (-1).
					int VerNo = LraFileIni.ReadInteger("Workspace", "VerNo", 0);
					LraFileIni.Free();
					// The threshold 10 matches the WorkSpaceVersion check in OpenWorkspace that
					// triggers conversion, so both methods agree on which sessions are old.
					if(VerNo < 10)
						result = -1;
					else
						result = 0;
				}
				m_pLogger.Log(RCW_PCLogger.LogLevel.LOG_DEBUGINFO, "TLra_AnalysisServerCOMInterface.CheckVersion has finished." + " It returns " + 
				                        SysUtils.IntToStr(result), "", -1);
			}
			catch (Exception E)
			{
				m_pLogger.Log(RCW_PCLogger.LogLevel.LOG_ERROR, "TLra_AnalysisServerCOMInterface.CheckVersion cannot be performed. Error description is " + E.Message, "", -1);
				throw;
			}
			return result;
		}
		
		int ILra_AnalysisServerCOMInterface.CheckVersion(string SessionPath)
		{
			return this.CheckVersion(SessionPath);
		}
		
		/// <summary>
		/// The setter copies the value into LraGlobals.GLra_SummaryDoc. Assigning m_SummaryDoc
		/// directly would leave the global pointing at the previous document.
		/// </summary>
		internal LraSummaryData.TLra_SummaryData SummaryDoc
		{
			get
			{
				return m_SummaryDoc;
			}
			set
			{
				m_SummaryDoc = value;
				LraGlobals.Units.LraGlobals.GLra_SummaryDoc = m_SummaryDoc;
			}
		}
		
		/// <summary>
		/// Writes each result's SLA supervisor to SLASupervisor&lt;index&gt;.xml in resultPath. A
		/// helper type named in SLAConfig.ini does the writing. Any failure is logged and rethrown
		/// wrapped in a new Exception, with the original as its inner exception.
		/// </summary>
		internal void SaveSLASupervisors(string resultPath)
		{
			try
			{
				m_pLogger.Log(RCW_PCLogger.LogLevel.LOG_DEBUGINFO, "TLra_AnalysisServerCOMInterface.SaveSLASupervisors has started", "", -1);

				// First step is deleting the old .Xml supervisors
				System.IO.DirectoryInfo di = new System.IO.DirectoryInfo(resultPath);
				System.IO.FileInfo[] fileList;
				// Every existing SLASupervisor* file is deleted first, so files for results that
				// no longer have a supervisor, or for indexes past the current result count, do
				// not survive the save.
				fileList = di.GetFiles("SLASupervisor*");
				int i;
				// The null check makes the bound -1 when no array is returned, so the loop is
				// skipped.
				for ( i = 0; i <= ((fileList == null) ? - 1 : fileList.Length - 1); i++)
				{
					fileList[i].Delete();
				}
				
				// Second saving of the results to xml files
				LraResult.TLra_ResultMgr pResultMgr = SessionMgr.GSessionMgr.ResultMgr;
				// Results come from the global session manager, which the constructor pointed at
				// this instance's internal result manager.
				int NumResults = pResultMgr.GetResultCount();
				
				// Get the data stored in SLAConfig.Ini
				string strSLACongfigFile   = System.IO.Path.Combine(Lra_Functions.GetDatDirectoryPath(), "SLAConfig.ini");
				MyIniFiles.TMyMemIniFile SLABasicConfigIni =  new MyIniFiles.TMyMemIniFile(strSLACongfigFile, false);
                // Both the assembly and the type name default to an empty string when
                // SLAConfig.ini lacks the key.
                string bsvPersistencyAssemblyName = SLABasicConfigIni.ReadString("SLAPersistencyHelper","SLAPersistencyHelperAssemblyName","");				
                string bsvPersistencyTypeName = SLABasicConfigIni.ReadString("SLAPersistencyHelper","SLAPersistencyHelperTypeName","");				
				
				// The helper is created by assembly and type name through Activator, unwrapped
				// from its handle and cast with "as" to the persistency interface.
				SLAEnginePersistencyInf.ISLAPersistencyHelper pSLAPersistencyHelper =  System.Activator.CreateInstance(bsvPersistencyAssemblyName, bsvPersistencyTypeName).Unwrap() as SLAEnginePersistencyInf.ISLAPersistencyHelper;
				
				for ( i = 0; i <= NumResults - 1; i++)
				{
					// Perisist the supervisor for all the results that are not EmptyResults
					LraResult.TLra_Result pResult = pResultMgr.GetResult(i);
					// Results that are null or have no supervisor are skipped. The file index is
					// the result's position, so with results 0 and 2 saved and result 1 skipped,
					// only SLASupervisor0.xml and SLASupervisor2.xml are written.
					if ((pResult != null) && (pResult.SLASupervisor != null))
					    pSLAPersistencyHelper.PersistSupervisor(pResult.SLASupervisor, System.IO.Path.Combine(resultPath,"SLASupervisor" + SysUtils.IntToStr(i) + ".xml"));
				}

				m_pLogger.Log(RCW_PCLogger.LogLevel.LOG_DEBUGINFO, "TLra_AnalysisServerCOMInterface.SaveSLASupervisors has ended", "", -1);
			}
			catch (Exception E)
			{
				m_pLogger.Log(RCW_PCLogger.LogLevel.LOG_ERROR, "Exception encountered within TLra_AnalysisServerCOMInterface.SaveSLASupervisors()." + " Throwing TSLAException." , E);
				throw new Exception("TLra_AnalysisServerCOMInterface.SaveSLASupervisors terminated abnormally." , E);
			}
		}
        
        /// <summary>
        /// Works the same way as SaveSLASupervisors, but for errors-data supervisors: it clears
        /// ErrorsDataSupervisor* files, reads the helper names from ErrorsDataConfig.ini, and
        /// writes ErrorsDataSupervisor&lt;index&gt;.xml.
        /// </summary>
        internal void SaveErrorsDataSupervisors(string resultPath)
		{
			try
			{
				m_pLogger.Log(RCW_PCLogger.LogLevel.LOG_DEBUGINFO, "TLra_AnalysisServerCOMInterface.SaveErrorsDataSupervisors has started", "", -1);

				// First step is deleting the old .Xml supervisors
				System.IO.DirectoryInfo di = new System.IO.DirectoryInfo(resultPath);
				System.IO.FileInfo[] fileList;
				fileList = di.GetFiles("ErrorsDataSupervisor*");
				int i;
				for ( i = 0; i <= ((fileList == null) ? - 1 : fileList.Length - 1); i++)
				{
					fileList[i].Delete();
				}
				
				// Second saving of the results to xml files
				LraResult.TLra_ResultMgr pResultMgr = SessionMgr.GSessionMgr.ResultMgr;
				int NumResults =  pResultMgr.GetResultCount();
				
				// Get the data stored in ErrorsDataConfig.Ini
				string strErrorsDataCongfigFile   = System.IO.Path.Combine(Lra_Functions.GetDatDirectoryPath(), "ErrorsDataConfig.ini");
				MyIniFiles.TMyMemIniFile ErrorsDataBasicConfigIni =  new MyIniFiles.TMyMemIniFile(strErrorsDataCongfigFile, false);
                string bsvPersistencyAssemblyName =  ErrorsDataBasicConfigIni.ReadString("ErrorsDataPersistencyHelper","ErrorsDataPersistencyHelperAssemblyName","");
                string bsvPersistencyTypeName =  ErrorsDataBasicConfigIni.ReadString("ErrorsDataPersistencyHelper","ErrorsDataPersistencyHelperTypeName","");
				
				ErrorsDataEnginePersistencyInf.IErrorsDataPersistencyHelper pErrorsDataPersistencyHelper =  System.Activator.CreateInstance(bsvPersistencyAssemblyName, bsvPersistencyTypeName).Unwrap() as ErrorsDataEnginePersistencyInf.IErrorsDataPersistencyHelper;
				
				for(i = 0; i < NumResults; ++i)
				{
					// Perisist the supervisor for all the results that are not EmptyResults
					LraResult.TLra_Result pResult =  pResultMgr.GetResult(i);
					// The same skipping rule applies, so index gaps in the file names match
					// results that have no errors-data supervisor.
					if ((pResult != null) && (pResult.ErrorsDataSupervisor != null))
					    pErrorsDataPersistencyHelper.PersistSupervisor(pResult.ErrorsDataSupervisor, System.IO.Path.Combine(resultPath, "ErrorsDataSupervisor" + SysUtils.IntToStr(i) + ".xml"));
				}

				m_pLogger.Log(RCW_PCLogger.LogLevel.LOG_DEBUGINFO, "TLra_AnalysisServerCOMInterface.SaveErrorsDataSupervisors has ended", "", -1);
			}
			catch (Exception E)
			{
				m_pLogger.Log(RCW_PCLogger.LogLevel.LOG_ERROR, "Exception encountered within TLra_AnalysisServerCOMInterface.SaveErrorsDataSupervisors()." + " Throwing Exception.", E);
				throw new Exception("TLra_AnalysisServerCOMInterface.SaveErrorsDataSupervisors terminated abnormally." , E);
			}
		}
        
        /// <summary>
        /// Returns the report manager typed as object for COM callers. After Dispose the field is
        /// null, so the result is null.
        /// </summary>
        protected internal object GetLra_ReportManager()
		{
			object result;
			try
			{
				m_pLogger.Log(RCW_PCLogger.LogLevel.LOG_DEBUGINFO, "TLra_AnalysisServerCOMInterface.GetLra_ReportManager has entered.", "", -1);
				
				result = m_ReportManager;
				m_pLogger.Log(RCW_PCLogger.LogLevel.LOG_DEBUGINFO, "TLra_AnalysisServerCOMInterface.GetLra_ReportManager has finished.", "", -1);
			}
			catch (Exception E)
			{
				m_pLogger.Log(RCW_PCLogger.LogLevel.LOG_ERROR, "TLra_AnalysisServerCOMInterface.GetLra_ReportManager cannot be performed. Error description is " + E.Message, "", -1);
				throw;
			}
			return result;
		}
		
		object ILra_AnalysisServerCOMInterface.GetLra_ReportManager()
		{
			return this.GetLra_ReportManager();
		}
		
		/// <summary>
		/// Returns the COM result manager as object; it is null after Dispose.
		/// </summary>
		protected internal object GetLra_ResultManager()
		{
			object result;
			try
			{
				m_pLogger.Log(RCW_PCLogger.LogLevel.LOG_DEBUGINFO, "TLra_AnalysisServerCOMInterface.GetLra_ResultManager has entered.", "", -1);
				
				result = m_ResultManager;
				m_pLogger.Log(RCW_PCLogger.LogLevel.LOG_DEBUGINFO, "TLra_AnalysisServerCOMInterface.GetLra_ResultManager has finished.", "", -1);
			}
			catch (Exception E)
			{
				m_pLogger.Log(RCW_PCLogger.LogLevel.LOG_ERROR, "TLra_AnalysisServerCOMInterface.GetLra_ResultManager cannot be performed. Error description is " + E.Message, "", -1);
				throw;
			}
			return result;
		}
		
		object ILra_AnalysisServerCOMInterface.GetLra_ResultManager()
		{
			return this.GetLra_ResultManager();
		}
		
		/// <summary>
		/// Starts an empty session in the given folder. It returns "" on success or a COMstrings
		/// code on failure. The working database is a freshly named *ATWS.mdb file inside that
		/// folder, and the session is marked unsaved.
		/// </summary>
		protected internal string NewSession(System.String WorkSpacePath)
		{
			string result;
			
			try
			{
				m_pLogger.Log(RCW_PCLogger.LogLevel.LOG_DEBUGINFO, "TLra_AnalysisServerCOMInterface.NewSession has entered." + " WorkSpacePath is " + WorkSpacePath, "", -1);
				// Any progress display still open is closed before the new session is set up.
				UIGeneralClasses.CloseProgress();
				result = "";
				
				System.String NewWorkSpacePath = WorkSpacePath;
				if (NewWorkSpacePath == "")
				{
					
					result = COMstrings.SESSION_PATH_NULL;
					m_pLogger.Log(RCW_PCLogger.LogLevel.LOG_ERROR, "TLra_AnalysisServerCOMInterface.NewSession is exiting." + " (NewWorkSpacePath = '). It returns SESSION_PATH_NULL.", "", -1);
					return result;
				}
				
				// Only one trailing backslash is removed: "C:\Sessions\A\" becomes
				// "C:\Sessions\A", which matches the form SaveSession later compares against.
				if (NewWorkSpacePath[NewWorkSpacePath.Length - 1] == '\\')
				{
					NewWorkSpacePath =  NewWorkSpacePath.Substring(0, NewWorkSpacePath.Length - 1);
				}
				
				if(!FileCtrl.DirectoryExists(NewWorkSpacePath))
				{
					System.IO.Directory.CreateDirectory(NewWorkSpacePath);
				}
				
				// Existing results and reports are cleared first, so CreateNewWorkspace below
				// finds no loaded results and only points the result manager at the new temp
				// database.
				if (m_ResultManager.m_InternalResultManager.GetResultCount() > 0)
				{
					ClearCurrentWorkSpace();
				}
				
				// The session folder is recorded before the workspace is created, so it already
				// holds the new folder even when CreateNewWorkspace reports failure.
				m_WorkSpacePath = NewWorkSpacePath;
				// For folder "C:\Sessions\A" the database path becomes "C:\Sessions\A\" + a
				// generated unique string + "ATWS.mdb".
				string WorkSpaceName = Lra_Functions.GenerateUniqString("Fetch Random Name") + "ATWS.mdb" ;
				WorkSpaceName =  NewWorkSpacePath + "\\" + WorkSpaceName;
				
				// A leftover file with the same generated name is removed so the session starts
				// from a fresh database path.
				if(SysUtils.FileExists(WorkSpaceName))
					Windows.DeleteFile(WorkSpaceName);
					
				m_TempMDBlocation = WorkSpaceName;
					
				// The result manager's TempPath and m_TempMDBlocation hold the same path.
				// SaveSession deletes that file after a save to another folder.
				m_ResultManager.m_InternalResultManager.TempPath = m_TempMDBlocation;
				
				
				if( CreateNewWorkspace() == false)
				{
					
					result = COMstrings.PROBLEM_CREATING_WS;
					m_pLogger.Log(RCW_PCLogger.LogLevel.LOG_ERROR, "TLra_AnalysisServerCOMInterface.NewSession is exiting. (not (CreateNewWorkspace)). It returns PROBLEM_CREATING_WS.", "", -1);
					return result;
				}
				
				// Because this flag is true, the next SaveSession takes the full copy branch even
				// when it is given this same folder.
				m_bWSNotSaved = true; //just after creation, the ws was not saved..
				m_pLogger.Log(RCW_PCLogger.LogLevel.LOG_DEBUGINFO, "TLra_AnalysisServerCOMInterface.NewSession has finished." + " It returns " + 
				                        result, "", -1);
			}
			catch (Exception E)
			{
				m_pLogger.Log(RCW_PCLogger.LogLevel.LOG_ERROR, "TLra_AnalysisServerCOMInterface.NewSession cannot be performed. Error description is " + E.Message, "", -1);
				throw;
			}
		 return result;
		}
		
		string ILra_AnalysisServerCOMInterface.NewSession(System.String WorkSpacePath)
		{
			return this.NewSession(WorkSpacePath);
		}
		
		/// <summary>
		/// Opens a saved session folder. The folder must contain an .lra file named after the
		/// folder itself. Returns "" on success, or an error code followed by ":" and the text that
		/// OpenWorkspace collected.
		/// </summary>
		protected internal string OpenSession(System.String WorkSpacePath)
		{
			int ret;
			string result;
			
			try
			{
				m_pLogger.Log(RCW_PCLogger.LogLevel.LOG_DEBUGINFO, "TLra_AnalysisServerCOMInterface.OpenSession has entered. " + "WorkSpacePath is " + WorkSpacePath, "", -1);
				result = "";
				
				System.String WorkSpacePathString = WorkSpacePath;
                if (WorkSpacePathString == "")
				{
					
					result = COMstrings.SESSION_PATH_NULL;
					m_pLogger.Log(RCW_PCLogger.LogLevel.LOG_ERROR, "TLra_AnalysisServerCOMInterface.OpenSession is exiting." + " (WorkSpacePathString is empty). It returns SESSION_PATH_NULL.", "", -1);
					return result;
				}
				
				if (WorkSpacePathString[WorkSpacePathString.Length - 1] == '\\')
				{					
					WorkSpacePathString =  WorkSpacePathString.Substring(0, WorkSpacePathString.Length - 1);
				}
				
				// The tail from the last backslash is taken and its leading backslash dropped, so
				// "C:\Runs\Test1" yields "Test1" and the file looked for is
				// "C:\Runs\Test1\Test1.lra".
				string ResultName = Workarounds.AnsiStrRScan(WorkSpacePathString, '\\');
				ResultName =  ResultName.Substring(1, ResultName.Length - 1);
				ResultName += ".lra";
				ResultName =  WorkSpacePathString + "\\" + ResultName;
				
				if ( !SysUtils.FileExists(ResultName) )
				{
					result = COMstrings.NO_LRA_FILE;
					m_pLogger.Log(RCW_PCLogger.LogLevel.LOG_ERROR, "TLra_AnalysisServerCOMInterface.OpenSession is exiting." + " (not (FileExists(LraFile))). It returns NO_LRA_FILE.", "", -1);
					return result;
				}
				
				// The finally block makes sure AfterResultChanged is called even when clearing the
				// old workspace throws.
				SessionMgr.GSessionMgr.BeforeResultsChanged();
				try
				{
									
					if (m_ResultManager.m_InternalResultManager.GetResultCount() > 0)
					{                    
                        ClearCurrentWorkSpace();
					}
				}
				finally
				{
					SessionMgr.GSessionMgr.AfterResultChanged();
				}
				
				
				// m_WorkSpacePath holds the folder, while the result manager's WorkSpacePath on
				// the next line holds the full .lra file path.
				m_WorkSpacePath = WorkSpacePathString;
				
				m_ResultManager.m_InternalResultManager.WorkSpacePath = ResultName;
				
				// The message is reset because OpenWorkspace only appends to it.
				m_OpenWorkspaceReturnMessage = "";
				ret = OpenWorkspace(ResultName);
				// OpenWorkspace as written returns only 0 or -1, so a missing file, a failed
				// conversion and a failed graph all arrive here as -1 and map to
				// FAIL_TO_CONVERT_SES.
				if(ret == -1)
				{
				    result = COMstrings.FAIL_TO_CONVERT_SES + ":" + m_OpenWorkspaceReturnMessage;
				}
				else if (ret == 0)
				{
					result = "";
				}
				else
				{
					result = COMstrings.FAIL_TO_OPEN_SES + ":" + m_OpenWorkspaceReturnMessage;
				}
				
				//Everything is saved as the ws was open, user did not add new graphs yet..
				m_bWSNotSaved = false;
				
				m_pLogger.Log(RCW_PCLogger.LogLevel.LOG_DEBUGINFO, "TLra_AnalysisServerCOMInterface.OpenSession has finished." + " It returns " + 
				                        result, "", -1);
			}
			catch (Exception E)
			{
				m_pLogger.Log(RCW_PCLogger.LogLevel.LOG_ERROR, "TLra_AnalysisServerCOMInterface.OpenSession cannot be performed. Error description is " + E.Message, "", -1);
				throw;
			}
			
			return result;
		}
		
		string ILra_AnalysisServerCOMInterface.OpenSession(System.String WorkSpacePath)
		{
			return this.OpenSession(WorkSpacePath);
		}
		
		/// <summary>
		/// Saves the session and returns "" or an error text. A saved session written back to its
		/// current folder is saved in place. Any other case creates the target folder, copies the
		/// database and result directories there, moves the .unt/.unc side files, and repoints the
		/// managers at the new location before saving.
		/// </summary>
		protected internal string SaveSession(System.String WorkSpacePath)
		{
			int i;
			string MDB_OrginFilePath;
			string ResultFileName;
			string result;
			string MDB_NewFilePath;
			string TempStr;
			
			try
			{
				m_pLogger.Log(RCW_PCLogger.LogLevel.LOG_DEBUGINFO, "TLra_AnalysisServerCOMInterface.SaveSession has entered." + " WorkSpacePath is " + WorkSpacePath, "", -1);
				result = "";
				string SavingWorkSpacePath = WorkSpacePath;
				if (SavingWorkSpacePath == "")
				{
					result = COMstrings.SAVING_PATH_NULL;
					
					m_pLogger.Log(RCW_PCLogger.LogLevel.LOG_ERROR, "TLra_AnalysisServerCOMInterface.SaveSession cannot be performed." + " It returns SAVING_PATH_NULL.", "", -1);
					return result;
				}
				
				if (SavingWorkSpacePath[SavingWorkSpacePath.Length - 1] == '\\')
				{
					SavingWorkSpacePath =  SavingWorkSpacePath.Substring(0, SavingWorkSpacePath.Length - 1);
				}

				// An empty m_WorkSpacePath means no NewSession or OpenSession has succeeded, so
				// there is nothing to save.
				if (m_WorkSpacePath == "")
				{
					result = COMstrings.NO_CURRENT_SESSION;
					m_pLogger.Log(RCW_PCLogger.LogLevel.LOG_ERROR, "TLra_AnalysisServerCOMInterface.SaveSession cannot be performed." 
					                        + " It returns NO_CURRENT_SESSION.", "", -1);
					return result;
				}

				// Both conditions must hold for an in-place save. A first save after NewSession,
				// or any save to a different folder, goes to the copy branch.
				if ( (!m_bWSNotSaved) && (SavingWorkSpacePath == m_WorkSpacePath) )
				{ // then we need to just save it, we don't need to change the ws path
					SaveWorkspace();
				}
				else
				{
					if(!FileCtrl.DirectoryExists(SavingWorkSpacePath))
					{
						System.IO.Directory.CreateDirectory(SavingWorkSpacePath);
					}

					// After NewSession the internal WorkSpacePath is the temp *.mdb path. After
					// OpenSession it is the .lra path, so the .mdb beside it is used.
					MDB_OrginFilePath = SysUtils.ChangeFileExt(m_ResultManager.m_InternalResultManager.WorkSpacePath, ".mdb");
					TempStr = Workarounds.AnsiStrRScan(SavingWorkSpacePath, '\\');
					TempStr =  TempStr.Substring(1, TempStr.Length - 1);
					MDB_NewFilePath = SavingWorkSpacePath + "\\" + TempStr + ".mdb";

					// A failed database copy returns an error text before any state is changed, so
					// the session still points at its old location.
					if (!m_ResultManager.m_InternalResultManager.ReplicateDataBase(MDB_NewFilePath))
					{
						result = "Can't copy mdb File. Copy destination was " + MDB_NewFilePath + ".";
						m_pLogger.Log(RCW_PCLogger.LogLevel.LOG_ERROR, "TLra_AnalysisServerCOMInterface.SaveSession cannot be performed. It returns " + 
						                        result, "", -1);
						return result;
					}
					
					TempStr = Workarounds.AnsiStrRScan(SavingWorkSpacePath, '\\');
					TempStr =  TempStr.Substring(1, TempStr.Length - 1);
					TempStr += ".lra";
					ResultFileName = SavingWorkSpacePath + "\\" + TempStr;
					m_ResultManager.m_InternalResultManager.ReplicateDirs(ResultFileName, false);
					
					// The last three characters are replaced, which works because ChangeFileExt
					// above made the extension exactly "mdb": "C:\A\x.mdb" becomes "C:\A\x.unt".
					MDB_OrginFilePath = MDB_OrginFilePath.Substring(0, MDB_OrginFilePath.Length - 3) + "unt";
					if(SysUtils.FileExists(MDB_OrginFilePath))
					{
						MDB_NewFilePath = MDB_NewFilePath.Substring(0, MDB_NewFilePath.Length - 3) + "unt";
						// The side file is copied with overwrite allowed and the source is then
						// deleted, which moves it to the new folder.
						Windows.CopyFile(MDB_OrginFilePath, MDB_NewFilePath, false);
						SysUtils.DeleteFile(MDB_OrginFilePath);
					}
					
					MDB_OrginFilePath = MDB_OrginFilePath.Substring(0, MDB_OrginFilePath.Length - 3) + "unc";
					if(SysUtils.FileExists(MDB_OrginFilePath))
					{
						MDB_NewFilePath = MDB_NewFilePath.Substring(0, MDB_NewFilePath.Length - 3) + "unc";
						Windows.CopyFile(MDB_OrginFilePath, MDB_NewFilePath, false);
						SysUtils.DeleteFile(MDB_OrginFilePath);
					}
					// The result manager is repointed at the new .lra before SaveMetaData and
					// SaveWorkspace run.
					m_ResultManager.m_InternalResultManager.WorkSpacePath = ResultFileName;
					m_ResultManager.m_InternalResultManager.SaveMetaData();
					// SaveWorkspace builds its .lra and .html names from m_WorkSpacePath, so this
					// field must hold the new folder before that call.
					m_WorkSpacePath = SavingWorkSpacePath;
					SaveWorkspace();
					m_ResultManager.m_InternalResultManager.ReConnectToDataBase();
					
					// After reconnecting to the copied database, each chart's data object is told
					// to set its database name again.
					for(i = m_ReportManager.m_Reports.Count - 1; i >= 0; --i)
					{
						LRView.TLra_TabView ReportTabView = (m_ReportManager.m_Reports[i] as TLraCOM_Report).GetTabView();
						if(ReportTabView.HasChartDocument())
							ReportTabView.GetChartDocument().GetChartDataObject().SetDataBaseName();
					}
					
					
					// The temp database from NewSession is deleted once the session lives
					// elsewhere; an empty or missing path is simply skipped.
					if(SysUtils.FileExists(m_TempMDBlocation))
						Windows.DeleteFile(m_TempMDBlocation);
				}
				m_pLogger.Log(RCW_PCLogger.LogLevel.LOG_DEBUGINFO, "TLra_AnalysisServerCOMInterface.SaveSession has finished." + " It returns " + 
				                        result, "", -1);
			}
			catch (Exception E)
			{
				m_pLogger.Log(RCW_PCLogger.LogLevel.LOG_ERROR, "TLra_AnalysisServerCOMInterface.SaveSession cannot be performed. Error description is " + E.Message, "", -1);
				throw;
			}
			return result;
		}
		
		string ILra_AnalysisServerCOMInterface.SaveSession(System.String WorkSpacePath)
		{
			return this.SaveSession(WorkSpacePath);
		}
		
		/// <summary>
		/// Removes every report and every result while change notifications are bracketed on the
		/// global session manager. Reports are deleted first, then results.
		/// </summary>
		protected internal void ClearCurrentWorkSpace()
		{
			int num;
			
			try
			{
				m_pLogger.Log(RCW_PCLogger.LogLevel.LOG_DEBUGINFO, "TLra_AnalysisServerCOMInterface.ClearCurrentWorkSpace has entered.", "", -1);
				SessionMgr.GSessionMgr.BeforeResultsChanged();
				// Deleting index 0 until the count reaches zero empties the list whatever its
				// size.
				while (m_ReportManager.m_Reports.Count != 0)
				{
					m_ReportManager.m_Reports.Delete(0);
				}
				
				// The counter only sets how many deletions happen. Index 0 is deleted each time,
				// so with 3 results the internal manager and the COM result list each lose their
				// first entry three times and stay in step.
				for(num = m_ResultManager.m_InternalResultManager.GetResultCount() - 1; num >= 0; --num)
				{
					m_ResultManager.m_InternalResultManager.DeleteResult(0, false);
					m_ResultManager.m_ResultList.Delete(0);
				}
				SessionMgr.GSessionMgr.AfterResultChanged();
				m_pLogger.Log(RCW_PCLogger.LogLevel.LOG_DEBUGINFO, "TLra_AnalysisServerCOMInterface.ClearCurrentWorkSpace has finished.", "", -1);
			}
			catch (Exception E)
			{
				m_pLogger.Log(RCW_PCLogger.LogLevel.LOG_ERROR, "TLra_AnalysisServerCOMInterface.ClearCurrentWorkSpace cannot be performed. Error description is " + E.Message, "", -1);
				throw;
			}
		}
		
		/// <summary>
		/// Points the result manager at the temp database from m_TempMDBlocation. It returns false
		/// only when copying an existing saved database there fails.
		/// </summary>
		protected internal bool CreateNewWorkspace()
		{
			bool result;
			string TempStr;
			
			try
			{
				m_pLogger.Log(RCW_PCLogger.LogLevel.LOG_DEBUGINFO, "TLra_AnalysisServerCOMInterface.CreateNewWorkspace has entered.", "", -1);
				result = true;
				SessionMgr.GSessionMgr.BeforeResultsChanged();
				try
				{
					// With results loaded and the workspace already saved, the saved database is
					// copied to the temp location. With results loaded but unsaved, nothing is
					// changed. With no results, the temp path is simply assigned.
					if (m_ResultManager.m_InternalResultManager.GetResultCount() > 0)
					{
						if (!m_bWSNotSaved)
						{
							m_ResultManager.m_InternalResultManager.SaveMetaData();
							// The text after the last '.' is replaced: for "C:\S\Run.lra" the scan
							// gives ".lra" (length 4), the Substring keeps "C:\S\Run." and "mdb"
							// is appended.
							TempStr = Workarounds.AnsiStrRScan(m_ResultManager.m_InternalResultManager.WorkSpacePath, '.');
							TempStr = m_ResultManager.m_InternalResultManager.WorkSpacePath.Substring(0, m_ResultManager.m_InternalResultManager.WorkSpacePath.Length - TempStr.Length + 1) + "mdb";
							if(Windows.CopyFile(TempStr, m_TempMDBlocation, false) == 0)
								result = false;
							// The manager is repointed and reconnected even when the copy failed,
							// so a false result still leaves it pointing at the temp path.
							m_ResultManager.m_InternalResultManager.WorkSpacePath = m_TempMDBlocation;
							m_ResultManager.m_InternalResultManager.ReConnectToDataBase();
						}
					}
					else
					{
						m_ResultManager.m_InternalResultManager.WorkSpacePath = m_TempMDBlocation;
					}
				}
				finally
				{
					SessionMgr.GSessionMgr.AfterResultChanged();
				}
				m_pLogger.Log(RCW_PCLogger.LogLevel.LOG_DEBUGINFO, "TLra_AnalysisServerCOMInterface.CreateNewWorkspace has finished." + " It returns " + 
				                        SysUtils.BoolToStr(result, false), "", -1);
			}
			catch (Exception E)
			{
				m_pLogger.Log(RCW_PCLogger.LogLevel.LOG_ERROR, "TLra_AnalysisServerCOMInterface.CreateNewWorkspace cannot be performed. Error description is " + E.Message, "", -1);
				throw;
			}
			return result;
		}
		
		/// <summary>
		/// Loads a session from its .lra file: it reads the result manager, converts sessions older
		/// than version 10, then rebuilds results, chart reports and the summary. It returns 0 or
		/// -1, and error text for each failed stage is appended to m_OpenWorkspaceReturnMessage,
		/// tagged (1) for a graph file update, (2) for chart creation and (3) for any other
		/// failure.
		/// </summary>
		protected internal int OpenWorkspace(string LraFile)
		{
			LraResult.TLra_Result[] ResultArray = null;
			int retVal;
			TLraCOM_Result tmpCom;
			int ResultCnt;
			int i;
			int j;
			string ResFile;
			string ResPrefix;
			string ResDir;
			string GraphFile;
			string OldFileName;
			int NumGraphs;
			MyIniFiles.TMyMemIniFile GraphDef;
			LraChartForm.TLra_ChartForm localChartView;
			TLraCOM_Report reportCom;
			string title;
			
			retVal = 0;
			MyIniFiles.TMyMemIniFile LraFileIni =  null;
			m_pLogger.Log(RCW_PCLogger.LogLevel.LOG_DEBUGINFO, "TLra_AnalysisServerCOMInterface.OpenWorkspace has entered." + " LraFile is " + LraFile, "", -1);
			try
			{
				if (SysUtils.FileExists(LraFile))
				{
                    LraFileIni =  new MyIniFiles.TMyMemIniFile(LraFile, false);
				}
				else
				{
					m_pLogger.Log(RCW_PCLogger.LogLevel.LOG_ERROR, "TLra_AnalysisServerCOMInterface.OpenWorkspace LraFile does not exist.", "", -1);
					m_OpenWorkspaceReturnMessage = "LraFile does not exist: " + LraFile;
					retVal = -1;
					return retVal;
				}
				
				SessionMgr.GSessionMgr.BeforeResultsChanged();
				
				try
				{
					m_ResultManager.m_InternalResultManager.ReadFromFile(LraFileIni);
					
					// Only workspaces below version 10 are converted. Conversion uses the report
					// manager's chart factory, and its result decides whether the open continues.
					if (m_ResultManager.m_InternalResultManager.WorkSpaceVersion < 10)
					{
						m_pLogger.Log(RCW_PCLogger.LogLevel.LOG_EXTENDED_DEBUGINFO, "TLra_AnalysisServerCOMInterface.OpenWorkspace. Creating ConvertObject.", "", -1);
						LraUpdateVer.TLra_ConvertVersion ConvertObj =  new LraUpdateVer.TLra_ConvertVersion(m_ResultManager.m_InternalResultManager);
						bool ConvertRes;
						try
						{
							ConvertObj.ChartFactory = m_ReportManager.m_ChartViewFactory.ChartFactory;
							ConvertRes = ConvertObj.IsWorkSpaceLatestVersion();
							if(!ConvertRes)
							    m_pLogger.Log(RCW_PCLogger.LogLevel.LOG_EXTENDED_DEBUGINFO, "TLra_AnalysisServerCOMInterface.OpenWorkspace. " +
							   "Analysis session is old. Converting old session...", "", -1);
							
							ConvertRes = ConvertObj.UpdateToLatestVersion();
						}
						finally
						{
							ConvertObj.Free();
						}
						
						if(ConvertRes)
						{
							m_pLogger.Log(RCW_PCLogger.LogLevel.LOG_EXTENDED_DEBUGINFO, "TLra_AnalysisServerCOMInterface.OpenWorkspace Converting old session done.", "", -1);
						}
						else
						{
							retVal = -1;
							m_pLogger.Log(RCW_PCLogger.LogLevel.LOG_ERROR, "TLra_AnalysisServerCOMInterface.OpenWorkspace Converting old session failed.", "", -1);
							// Returning here still runs the inner finally (AfterResultChanged) and
							// then the outer finally, which frees the ini file.
							return retVal;
						}
					}
				}
				finally
				{
					SessionMgr.GSessionMgr.AfterResultChanged();
				}
				
				// A missing NumResults key reads as 0, so no results or graphs are loaded.
				ResultCnt =  LraFileIni.ReadInteger("Workspace", "NumResults", 0);
				
				for(i = 0; i <= ResultCnt - 1; i++)
				{
					m_pLogger.Log(RCW_PCLogger.LogLevel.LOG_EXTENDED_DEBUGINFO, "TLra_AnalysisServerCOMInterface.OpenWorkspace" +
					  " Creating and adding result #" + SysUtils.IntToStr(i + 1), "", -1);
					m_pLogger.Log(RCW_PCLogger.LogLevel.LOG_EXTENDED_DEBUGINFO, "TLra_AnalysisServerCOMInterface.OpenWorkspace" +
                      " Create the result com object.", "", -1);
					tmpCom =  new TLraCOM_Result();
					SessionMgr.GSessionMgr.BeforeResultsChanged();
					try
					{
						// Section names "Result0", "Result1" and so on match the sections
						// SaveWorkspace writes.
						ResDir =  "Result" + SysUtils.IntToStr(i);
						// The array is resized to a single element on every pass, so
						// CreateChartView receives only the result currently being loaded.
						Array.Resize( ref ResultArray, 1);
						m_pLogger.Log(RCW_PCLogger.LogLevel.LOG_EXTENDED_DEBUGINFO, "TLra_AnalysisServerCOMInterface.OpenWorkspace" +
                          " Call for AddResult().", "", -1);
						ResultArray[0] = m_ResultManager.m_InternalResultManager.AddResult(LraFileIni, ResDir);
						tmpCom.m_Result = ResultArray[0];
						m_ResultManager.m_ResultList.Add(tmpCom);
					}
					finally
					{
						SessionMgr.GSessionMgr.AfterResultChanged();
					}
					m_pLogger.Log(RCW_PCLogger.LogLevel.LOG_EXTENDED_DEBUGINFO, "TLra_AnalysisServerCOMInterface.OpenWorkspace" +
                      " Creating graphs.", "", -1);
					// The prefix is the .lra folder with its trailing backslash: "C:\R\T\T.lra"
					// gives "\T.lra" (length 6) and a prefix of "C:\R\T\".
					ResFile =  Workarounds.AnsiStrRScan(LraFile, '\\');
					ResPrefix =  LraFile.Substring(0, LraFile.Length - ResFile.Length + 1);
					NumGraphs =  LraFileIni.ReadInteger(ResDir, "NumGraphs", 0);
					m_pLogger.Log(RCW_PCLogger.LogLevel.LOG_EXTENDED_DEBUGINFO, "TLra_AnalysisServerCOMInterface.OpenWorkspace" +
                      " There are " + SysUtils.IntToStr(NumGraphs) + " graphs on the session.", "", -1);
					for(j = 0; j <= NumGraphs - 1; j++)
					{
						m_pLogger.Log(RCW_PCLogger.LogLevel.LOG_EXTENDED_DEBUGINFO, "TLra_AnalysisServerCOMInterface.OpenWorkspace" +
                          " handling graph #" + SysUtils.IntToStr(j + 1) + " - begin", "", -1);
						GraphFile =  ResPrefix + ResDir + "_Graph" + SysUtils.IntToStr(j) + LraConstants.GRAPH_EXTENSION;
						// A missing graph definition file is logged and skipped without setting
						// retVal to -1, so it does not count as a failure.
						if(!SysUtils.FileExists(GraphFile))
						{
							m_pLogger.Log(RCW_PCLogger.LogLevel.LOG_ERROR, "TLra_AnalysisServerCOMInterface.OpenWorkspace" +
                                    " graph def file " + GraphFile + " does not exist.", "", -1);
							continue;
						}
						// The graph definition's ChartFile key is pointed at the .cfg file with
						// the same base name, for example "C:\R\T\Result0_Graph2.cfg", and written
						// back before the chart view is created from it.
						OldFileName =  ResPrefix + ResDir + "_Graph" + SysUtils.IntToStr(j) + ".cfg";
						m_pLogger.Log(RCW_PCLogger.LogLevel.LOG_EXTENDED_DEBUGINFO, "TLra_AnalysisServerCOMInterface.OpenWorkspace" +
                          " Update graph def file - begin.", "", -1);
                        GraphDef =  new MyIniFiles.TMyMemIniFile(GraphFile, false);
						try
						{
							try
							{
								title = GraphDef.ReadString("BasicInfo", "Title", "");
								m_pLogger.Log(RCW_PCLogger.LogLevel.LOG_EXTENDED_DEBUGINFO, "TLra_AnalysisServerCOMInterface.OpenWorkspace" +
                                          " Updating graph " + title, "", -1);
								GraphDef.WriteString("Graph Definitions", "ChartFile", OldFileName);
								GraphDef.UpdateFile();
							}
							catch (Exception E)
							{
								retVal = -1;
								m_pLogger.Log(RCW_PCLogger.LogLevel.LOG_ERROR, "TLra_AnalysisServerCOMInterface.OpenWorkspace" +
                                      " Updating graph def file cannot be performed. Error description is " + E.Message, "", -1);
								m_OpenWorkspaceReturnMessage = m_OpenWorkspaceReturnMessage + "(1) Exception encountered in TLra_AnalysisServerCOMInterface.OpenWorkspace: " + E.ToString() + System.Environment.NewLine;
								// The continue runs after the finally below, so GraphDef is freed
								// even when this graph is skipped.
								continue;
							}
						}
						finally
						{
							GraphDef.Free();
						}
						m_pLogger.Log(RCW_PCLogger.LogLevel.LOG_EXTENDED_DEBUGINFO, "TLra_AnalysisServerCOMInterface.OpenWorkspace" +
                          " Update graph def file - end.", "", -1);						
						try
						{
							m_pLogger.Log(RCW_PCLogger.LogLevel.LOG_EXTENDED_DEBUGINFO, "TLra_AnalysisServerCOMInterface.OpenWorkspace" +
                              " Call CreateChartView.", "", -1);
							localChartView = m_ReportManager.m_ChartViewFactory.CreateChartView(GraphFile, ResultArray, true) as LraChartForm.TLra_ChartForm;
							// A null view is turned into an exception, so the catch records it as
							// a stage (2) failure and moves on to the next graph.
							if (localChartView == null)
							    throw new System.Exception("ChartView is null");
							m_pLogger.Log(RCW_PCLogger.LogLevel.LOG_EXTENDED_DEBUGINFO, "TLra_AnalysisServerCOMInterface.OpenWorkspace" +
                              " Call LoadChartFromCFGFile.", "", -1);
							localChartView.LoadChartFromCFGFile(localChartView.GetChartDocument().ChartFileName, true);
							m_pLogger.Log(RCW_PCLogger.LogLevel.LOG_EXTENDED_DEBUGINFO, "TLra_AnalysisServerCOMInterface.OpenWorkspace" +
                              " Create and add report object - begin.", "", -1);
							reportCom =  new TLraCOM_Report();
							// Each loaded report receives the next ID from the report manager, in
							// load order.
							m_ReportManager.IncreaseLastReportID();
							reportCom.m_ID = m_ReportManager.m_LastReportID;
							reportCom.SetChart(localChartView);
							m_ReportManager.m_Reports.Add(reportCom);
							m_pLogger.Log(RCW_PCLogger.LogLevel.LOG_EXTENDED_DEBUGINFO, "TLra_AnalysisServerCOMInterface.OpenWorkspace" +
                              " Create and add report object - end.", "", -1);
							m_pLogger.Log(RCW_PCLogger.LogLevel.LOG_EXTENDED_DEBUGINFO, "TLra_AnalysisServerCOMInterface.OpenWorkspace" +
                              " handling graph #" + SysUtils.IntToStr(j + 1) + " - end.", "", -1);
						}
						catch (Exception E)
						{
							retVal = -1;
							m_pLogger.Log(RCW_PCLogger.LogLevel.LOG_ERROR, "TLra_AnalysisServerCOMInterface.OpenWorkspace" +
                                      " handling graph #" + SysUtils.IntToStr(j + 1) + " cannot be performed. Error description is " + E.Message, "", -1);
							m_OpenWorkspaceReturnMessage = m_OpenWorkspaceReturnMessage + "(2) Exception encountered in TLra_AnalysisServerCOMInterface.OpenWorkspace: " + E.ToString() + System.Environment.NewLine;
							continue;
						}
						
					} // for j
				} // for i

				m_pLogger.Log(RCW_PCLogger.LogLevel.LOG_EXTENDED_DEBUGINFO, "TLra_AnalysisServerCOMInterface.OpenWorkspace" +
                  " Opening summary page - begin.", "", -1);
				// A new summary is built from the first result and the .lra file. It goes through
				// the SummaryDoc property, so the global is updated too.
				SummaryDoc = new LraSummaryData.TLra_SummaryData( m_ResultManager.GetIntResultManager().GetResult(0), LraFile );
				SummaryDoc.ChartFactory = m_ReportManager.ChartViewFactory.ChartFactory;
				SummaryDoc.SetDataSource();
				m_pLogger.Log(RCW_PCLogger.LogLevel.LOG_EXTENDED_DEBUGINFO, "TLra_AnalysisServerCOMInterface.OpenWorkspace" +
                  " Opening summary page - end.", "", -1);
				
				// marks all the graphs as saved
				MarkAllGraphsAsSaved();
			}
			catch (Exception E)
			{
				// Any failure outside the per-graph handlers ends the load with -1. Results and
				// reports added up to that point stay loaded.
				retVal = -1;
				m_pLogger.Log(RCW_PCLogger.LogLevel.LOG_ERROR, "TLra_AnalysisServerCOMInterface.OpenWorkspace cannot be performed. Error description is " + E.Message, "", -1);
				m_OpenWorkspaceReturnMessage = m_OpenWorkspaceReturnMessage + "(3) Exception encountered in TLra_AnalysisServerCOMInterface.OpenWorkspace: " + E.ToString() + System.Environment.NewLine;
				return retVal;
			}
			finally
			{
				if (LraFileIni != null)
					LraFileIni.Free();
				m_pLogger.Log(RCW_PCLogger.LogLevel.LOG_DEBUGINFO, "TLra_AnalysisServerCOMInterface.OpenWorkspace has finished." + " It returns " + 
				                        SysUtils.IntToStr(retVal), "", -1);
			}
			return retVal;
		}
		
		/// <summary>
		/// Writes the whole session into m_WorkSpacePath: the .lra file, one graph file per report
		/// under the first result's database folder, both supervisor sets, and the summary HTML. It
		/// then marks all graphs and the workspace as saved.
		/// </summary>
		protected internal void SaveWorkspace()
		{
			int i;
			int j;
			string TempStrMdb;
			string TempStrHtml;
			string ResFile;
			string ResultDir;
			string GraphName;
			MyIniFiles.TMyMemIniFile ResultIni;
			MyIniFiles.TMyMemIniFile LraIni;
			LraChart.TLra_Chart LocTableDoc;
			LRView.TLra_TabView View;
			
			try
			{
				m_pLogger.Log(RCW_PCLogger.LogLevel.LOG_DEBUGINFO, "TLra_AnalysisServerCOMInterface.SaveWorkspace has entered.", "", -1);
                
				// All graph files go into the folder of result 0 and are named after Result0,
				// however many results exist.
				ResultDir =  m_ResultManager.m_InternalResultManager.GetResult(0).ResultDBPath;
				if(ResultDir[ResultDir.Length - 1] != '\\')
				    ResultDir += "\\";
				
				// For m_WorkSpacePath "D:\Out\Run7", TempStrMdb ends up as "D:\Out\Run7\Run7.lra"
				// and TempStrHtml as "D:\Out\Run7\Run7.html".
				TempStrMdb =  Workarounds.AnsiStrRScan(m_WorkSpacePath, '\\');
				TempStrMdb =  TempStrMdb.Substring(1, TempStrMdb.Length - 1);
				TempStrHtml =  Workarounds.AnsiStrRScan(m_WorkSpacePath, '\\');
				TempStrHtml =  TempStrHtml.Substring(1, TempStrHtml.Length - 1);
				TempStrMdb += ".lra";
				TempStrHtml += ".html";
				TempStrMdb = m_WorkSpacePath + "\\" + TempStrMdb;
				TempStrHtml = m_WorkSpacePath + "\\" + TempStrHtml;
				
				LraIni =  new MyIniFiles.TMyMemIniFile(TempStrMdb, false);
				try
				{
					m_ResultManager.m_InternalResultManager.SaveToFile(LraIni);
					j = 0;
					// The counter i only fixes how many passes run. Reports are written in list
					// order through j, so 3 reports produce Result0_Graph0 to Result0_Graph2, and
					// only Graph0 is marked as the active page.
					for(i = m_ReportManager.m_Reports.Count - 1; i >= 0; --i)
					{
						// Called with j as both bounds, it covers only the graph index about to be
						// rewritten.
						Lra_Functions.DeleteGraphFilesFromDirectory(ResultDir, j, j);
						
						GraphName = ResultDir + "Result" + SysUtils.IntToStr(0) + "_Graph" + SysUtils.IntToStr(j) + LraConstants.GRAPH_EXTENSION;
						ResultIni = new MyIniFiles.TMyMemIniFile(GraphName, false);
						try
						{
							ResultIni.WriteBool("TabSheet", "Visible", true);
						
							if(j == 0)
								ResultIni.WriteBool("TabSheet", "ActivePage", true);
							else
								ResultIni.WriteBool("TabSheet", "ActivePage", false);
							View =  (m_ReportManager.m_Reports[j]  as TLraCOM_Report).GetTabView() ;
							if(View.HasChartDocument())
							{
								LocTableDoc = View.GetChartDocument();
								LocTableDoc.SaveToFile(ResultIni, true);
							}
							
							if(View is LraChartForm.TLra_ChartForm)
								(View as LraChartForm.TLra_ChartForm).SaveChartToCFGFile(GraphName, false, true);
						
							++j;
						}
						finally
						{
							// The graph file is flushed and freed in the finally block, so partial
							// content is still written if saving a chart throws.
							ResultIni.UpdateFile();
							ResultIni.Free();
						}
					}
					
					SaveSLASupervisors(m_WorkSpacePath);
                    SaveErrorsDataSupervisors(m_WorkSpacePath);
                    
					// After the loop j equals the report count, so any graph indexes from j upward
					// left by an earlier, larger save are covered here.
					Lra_Functions.DeleteGraphFilesFromDirectory(ResultDir, j, Int32.MaxValue);

					ResFile = "Result" + SysUtils.IntToStr(0);
					m_ResultManager.m_InternalResultManager.GetResult(0).SaveToFile(LraIni, ResFile);
					// Result0 is given the full report count as NumGraphs and every later result
					// gets 0, which matches where the graph files were written.
					LraIni.WriteInteger(ResFile, "NumGraphs", m_ReportManager.m_Reports.Count);
					for(i = 1; i <= m_ResultManager.m_InternalResultManager.GetResultCount() - 1; i++)
					{
						ResFile = "Result" + SysUtils.IntToStr(i);
						m_ResultManager.m_InternalResultManager.GetResult(i).SaveToFile(LraIni, ResFile);
						LraIni.WriteInteger(ResFile, "NumGraphs", 0);
					}
					LraIni.WriteInteger( "Workspace", "NumResults", m_ResultManager.m_InternalResultManager.GetResultCount());
				}
				finally
				{
					// The .lra content is written in the finally block, even when a step above
					// throws.
					LraIni.UpdateFile();
					LraIni.Free();
				}
				
				if(SummaryDoc != null)
				{
					SummaryDoc.WriteToHTML(TempStrHtml, null, "IE", false);
					// Runs after LraIni has been flushed and freed, so the summary's write to the
					// same .lra file does not overlap with it.
					SummaryDoc.SaveToFile(TempStrMdb, true);
					SummaryDoc.CopyHtmlGifs(m_WorkSpacePath);
				}
				
				// marks all the graphs in the WS as saved
				MarkAllGraphsAsSaved();
				
				m_bWSNotSaved = false;
				
				m_pLogger.Log(RCW_PCLogger.LogLevel.LOG_DEBUGINFO, "TLra_AnalysisServerCOMInterface.SaveWorkspace has finished.", "", -1);
			}
			catch (Exception E)
			{
				m_pLogger.Log(RCW_PCLogger.LogLevel.LOG_ERROR, "TLra_AnalysisServerCOMInterface.SaveWorkspace cannot be performed. Error description is " + E.Message, "", -1);
				throw;
			}
		}

		/// <summary>
		/// Marks every report's chart document as saved. Only documents that are not saved yet are
		/// changed, and each of those also has AdjustTables called.
		/// </summary>
		protected internal void MarkAllGraphsAsSaved()
		{
			int i;

			try
			{
				m_pLogger.Log(RCW_PCLogger.LogLevel.LOG_DEBUGINFO, "TLra_AnalysisServerCOMInterface.MarkAllGraphsAsSaved has entered.", "", -1);				
				for(i = m_ReportManager.m_Reports.Count - 1; i >= 0; --i)
				{
					LraChart.TLra_Chart LocTableDoc;					
					LRView.TLra_ChartView View =  (m_ReportManager.m_Reports[i] as TLraCOM_Report).GetTabView() as LRView.TLra_ChartView;
					
					LocTableDoc = View.GetChartDocument();
					// The null-conditional makes a null document compare as not equal to false, so
					// reports without a chart document are skipped.
					if(LocTableDoc?.Saved == false)
					{
						LocTableDoc.Saved = true;
						LocTableDoc.AdjustTables();
					}
				}

				m_pLogger.Log(RCW_PCLogger.LogLevel.LOG_DEBUGINFO, "TLra_AnalysisServerCOMInterface.MarkAllGraphsAsSaved has finished.", "", -1);
			}
			catch (Exception E)
			{
				m_pLogger.Log(RCW_PCLogger.LogLevel.LOG_ERROR, "TLra_AnalysisServerCOMInterface.MarkAllGraphsAsSaved cannot be performed. Error description is " + E.Message, "", -1);
				throw;
			}
		}
		
		/// <summary>
		/// Set only after a full teardown, so a second Dispose call does nothing.
		/// </summary>
		protected internal bool Disposed_;
		
		/// <summary>
		/// Tears down in dependency order. The workspace and summary are cleared while the managers
		/// still exist, then the report generator references, the import event and both managers
		/// are released. If construction never completed, it returns before Disposed_ is set.
		/// </summary>
		public virtual void Dispose()
		{
			if(!Disposed_)
			{
				try
				{
					m_pLogger.Log(RCW_PCLogger.LogLevel.LOG_DEBUGINFO, "TLra_AnalysisServerCOMInterface.Destroy has entered.", "", -1);
					try
					{
						if (!m_bIsFullyInited)
						{
							m_pLogger.Log(RCW_PCLogger.LogLevel.LOG_DEBUGINFO, "TLra_AnalysisServerCOMInterface.Destroy is exiting." +
                          " m_bIsFullyInited is false so doing nothing.", "", -1);
							return ;
						}
						// ClearCurrentWorkSpace walks both managers, so it must run before they
						// are freed below.
						ClearCurrentWorkSpace();
						ClearInternalStructures();
						m_ReportGenerator =  null;
						LraGlobals.Units.LraGlobals.GLra_ReportGenerator =  null;
						AnalysisServerCOM_IMP.Units.AnalysisServerCOM_IMP.g_ImportFinishedEvent.Free();
						m_ReportManager.Free();
						m_ReportManager =  null;
						m_ResultManager.Free();
						m_ResultManager =  null;
					}
					finally
					{
					}
					m_pLogger.Log(RCW_PCLogger.LogLevel.LOG_DEBUGINFO, "TLra_AnalysisServerCOMInterface.Destroy has finished.", "", -1);
				}
				catch (Exception E)
				{
					m_pLogger.Log(RCW_PCLogger.LogLevel.LOG_ERROR, "TLra_AnalysisServerCOMInterface.Destroy cannot be performed. Error description is " + E.Message, "", -1);
					throw;
				}
			    Disposed_=true;
			}
		}
		
		/// <summary>
		/// Gets or sets the session folder. Session methods store it without a trailing backslash,
		/// but this setter stores the value unchanged.
		/// </summary>
		[System.ComponentModel.Browsable(false)]
		public string WorkSpacePath
		{
			get
			{
				return m_WorkSpacePath;
			}
			set
			{
				m_WorkSpacePath = value;
			}
		}
		
		/// <summary>
		/// Builds the server. It sets up logging, syncs the Jet delimiter, creates and cross-links
		/// the report and result managers, loads general settings and globals, and registers the
		/// report instance processors. m_bIsFullyInited is set last so Dispose only tears down an
		/// instance whose constructor completed.
		/// </summary>
		public TLra_AnalysisServerCOMInterface()
		{
			Lra_Functions.g_LogFunc = AnalysisServerCOM_IMP.Units.AnalysisServerCOM_IMP.LogCallbackFunc;
			m_bIsFullyInited = false;
			m_pLogger = PCLoggerFactory.TPCLoggerSingleton.GetInstance(PCLoggerFactory.TPCLoggerSingleton.TPCLoggerEntity.entSDK, AnalysisServerCOM_IMP.Units.AnalysisServerCOM_IMP.PCLOGGER_FOLDER_NAME);
			
			try
			{
			    m_pLogger.Log(RCW_PCLogger.LogLevel.LOG_DEBUGINFO, "TLra_AnalysisServerCOMInterface.Create has entered.", "", -1);
				
				//Initialize the delimiters before the analyisis manager is started and loaded..
				if(!Lra_Functions.SetJetDefaultDelimiter(Lra_Functions.GetJetFormat(SysUtils.ListSeparator)))
				{
					m_pLogger.Log(RCW_PCLogger.LogLevel.LOG_ERROR, "TLra_AnalysisServerCOMInterface.Create unalbe to synch the Jet delimiter." +
					                                      " Throwing \"MSG_ERR_CANNOT_SYNC_JET_DELIMITER_WITH_LISTSEPARATOR\".", "", -1);
					// A delimiter mismatch aborts construction, leaving m_bIsFullyInited false.
					throw new Exception(LraConstants.MSG_ERR_CANNOT_SYNC_JET_DELIMITER_WITH_LISTSEPARATOR);
				}
                //Need to create the report manager before the result manager
                //because the result manager will call the report manager to
                //build the UI.
				m_ReportManager =  new TLraCOM_ReportManager();
				m_pLogger.Log(RCW_PCLogger.LogLevel.LOG_EXTENDED_DEBUGINFO, "TLra_AnalysisServerCOMInterface.Create:" +
                  " TLraCOM_ReportManager.Create was called.", "", -1);
				m_ReportManager.m_AnalysisServerCOMInterface =  this;
				m_ResultManager =  new TLraCOM_ResultManager();
				m_pLogger.Log(RCW_PCLogger.LogLevel.LOG_EXTENDED_DEBUGINFO, "TLra_AnalysisServerCOMInterface.Create:" +
                  " TLraCOM_ResultManager.Create was called.", "", -1);
				m_ResultManager.ServerComIntf =  this;
				m_ReportGenerator = new RG_FacadeClass();		
				m_pLogger.Log(RCW_PCLogger.LogLevel.LOG_EXTENDED_DEBUGINFO, "TLra_AnalysisServerCOMInterface.Create:" +
                  " CoRG_Facade.Create was called.", "", -1);
				
				m_WorkSpacePath =  "";
				m_TempMDBlocation =  "";

                m_ResultManager.m_InternalResultManager.TempPath =  m_TempMDBlocation;
				// From here on the global session manager's ResultMgr is this instance's internal
				// result manager, which SaveSLASupervisors and SaveErrorsDataSupervisors read.
				SessionMgr.GSessionMgr.ResultMgr =  m_ResultManager.m_InternalResultManager;
				m_bWSNotSaved =  false ;
				SummaryDoc =  null;
                
                string Dir =  Lra_Functions.GetDatDirectoryPath() + "GeneralSettings.txt";
				MyIniFiles.TMyMemIniFile ini = new MyIniFiles.TMyMemIniFile(Dir, false);
				FlowSettingsPersistency.TFlowSettingsPersistency settingsPersistency = new FlowSettingsPersistency.TFlowSettingsPersistency();
				SessionMgr.GSessionMgr.ResultMgr.FlowSettings = settingsPersistency.CreateSettingsFromFile(ini);
				SessionMgr.GSessionMgr.ResultMgr.SLASettings =  new SLASettings.TSLASettings();
				// Defaults apply when keys are missing: SLA enabled true, MonBaseGran -1,
				// HideMessagesInCOMServerMode true.
				SessionMgr.GSessionMgr.ResultMgr.SLASettings.IsEnabled = ini.ReadBool("SLASettings", "IsEnabled", true);
				Lra_Functions.g_BaseMonitorsGran = ini.ReadInteger("General", "MonBaseGran", -1);
				//if the client is not visible then messages should not appear.
				Lra_Functions.COMServerMode = ini.ReadBool("general", "HideMessagesInCOMServerMode", true);
				ini.Free();
				
				//Assigning global variables with the initialized components..
				LraGlobals.Units.LraGlobals.GLra_ResultManager =  m_ResultManager.m_InternalResultManager;
				LraGlobals.Units.LraGlobals.GLra_ChartViewFactory =  m_ReportManager.ChartViewFactory;
				LraGlobals.Units.LraGlobals.GLra_ReportGenerator =  m_ReportGenerator;
				Lra_UINamesMap.Units.Lra_UINamesMap.GLra_UINamesMap.LoadFromIni(Lra_Functions.GetDatDirectoryPath() + "RG_UINames.ini");
				
				// Passing null makes RegisterInstProcessors use m_ReportGenerator, which was
				// created just above.
				RegisterInstProcessors(null);
				
				AnalysisServerCOM_IMP.Units.AnalysisServerCOM_IMP.g_ImportFinishedEvent = new Borland.Vcl.TEvent(IntPtr.Zero, false, false, SysUtils.EmptyStr, false);
				// Only reached when every step above succeeded.
				m_bIsFullyInited = true;

				m_pLogger.Log(RCW_PCLogger.LogLevel.LOG_DEBUGINFO, "TLra_AnalysisServerCOMInterface.Create has finished.", "", -1);
			}
			catch (Exception E)
			{
				m_pLogger.Log(RCW_PCLogger.LogLevel.LOG_ERROR, "TLra_AnalysisServerCOMInterface.Create cannot be performed. Error description is " + E.Message, "", -1);
				throw;
			}
		}
		
		internal TLraCOM_ResultManager m_ResultManager;
		internal TLraCOM_ReportManager m_ReportManager;
		internal RCW_ReportGeneratorLib.IRG_Facade m_ReportGenerator;
		/// <summary>
		/// Session folder without a trailing backslash; empty until NewSession or OpenSession sets
		/// it, and SaveSession refuses to save while it is empty.
		/// </summary>
		internal string m_WorkSpacePath;
		/// <summary>
		/// Path of the *ATWS.mdb created by NewSession; SaveSession deletes the file after saving
		/// to another folder.
		/// </summary>
		internal string m_TempMDBlocation;
		/// <summary>
		/// True after NewSession and false after OpenSession or SaveWorkspace; while true,
		/// SaveSession always takes the copy branch.
		/// </summary>
		internal bool m_bWSNotSaved;
		/// <summary>
		/// Backing field for SummaryDoc; assign through the property so the global stays in step.
		/// </summary>
		internal LraSummaryData.TLra_SummaryData m_SummaryDoc;
		internal bool m_bIsFullyInited;
		internal PCLoggerFactory.TPCLoggerSingleton m_pLogger;
		/// <summary>
		/// Error text collected by OpenWorkspace and appended to the result of OpenSession.
		/// </summary>
		internal string m_OpenWorkspaceReturnMessage;
		
		/// <summary>
		/// Setting this only replaces the field. The global set in the constructor keeps the old
		/// facade, and no processors are registered on the new one until RegisterInstProcessors is
		/// called with it.
		/// </summary>
		RCW_ReportGeneratorLib.IRG_Facade ILra_AnalysisServerCOMInterface.ReportGenerator
		{
			get
			{
				return m_ReportGenerator;
			}
			[param: System.Runtime.InteropServices.In]
			set
			{
				m_ReportGenerator = value;
			}
		}
		
		/// <summary>
		/// Registers thirteen instance processors under fixed names on the given facade, or on
		/// m_ReportGenerator when the argument is null. With neither available it logs and returns.
		/// A failure partway through leaves the earlier registrations in place.
		/// </summary>
		protected internal void RegisterInstProcessors([System.Runtime.InteropServices.In] RCW_ReportGeneratorLib.IRG_Facade ReportGenerator)
		{
			RCW_ReportGeneratorLib.IRG_InstProcessor InstProcessorIntf;
			
			try
			{
				m_pLogger.Log(RCW_PCLogger.LogLevel.LOG_DEBUGINFO, "TLra_AnalysisServerCOMInterface.RegisterInstProcessors has entered.", "", -1);
				RCW_ReportGeneratorLib.IRG_Facade RG_IntfToUse;
				
				if(ReportGenerator != null)
					RG_IntfToUse =  ReportGenerator;
				else
					RG_IntfToUse =  m_ReportGenerator;

				if(RG_IntfToUse == null)
				{
					m_pLogger.Log(RCW_PCLogger.LogLevel.LOG_ERROR, "TLra_AnalysisServerCOMInterface.RegisterInstProcessors is exiting." +
					                            " (RG_Intf = nil).", "", -1);
					return ;
				}
				
				InstProcessorIntf = new RG_TerminologyIP.TRG_TerminologyIP();
				RG_IntfToUse.RegisterPI("Terminology", InstProcessorIntf);
				
				InstProcessorIntf = new RG_ScriptsIP.TRG_ScriptsIP();
				RG_IntfToUse.RegisterPI("Scripts", InstProcessorIntf);
				
				InstProcessorIntf = new RG_ScenarioSummaryIP.TRG_ScenarioSummaryIP();
				RG_IntfToUse.RegisterPI("ScenarioSummary", InstProcessorIntf);
				
				InstProcessorIntf = new RG_TopTransacionsIP.TRG_TopTransactionsIP();
				RG_IntfToUse.RegisterPI("TopTransactions", InstProcessorIntf);
				
				InstProcessorIntf = new RG_RunTimeSettingsIP.TRG_RunTimeSettingsIP();
				RG_IntfToUse.RegisterPI("RunTimeSettings", InstProcessorIntf);
				
				InstProcessorIntf = new RG_MeasurementDescIP.TRG_MeasurementDescIP();
				RG_IntfToUse.RegisterPI("MeasurementDesc", InstProcessorIntf);
				
				InstProcessorIntf = new RG_SchedulerInfoIP.TRG_SchedulerInfoIP();
				RG_IntfToUse.RegisterPI("SchedulerInfo", InstProcessorIntf);
				
				InstProcessorIntf = new RG_ResultFilesIP.TRG_ResultFilesIP();
				RG_IntfToUse.RegisterPI("ResultFiles", InstProcessorIntf);
				
				InstProcessorIntf = new RG_ChartImageIP.TRG_ChartImageIP();
				RG_IntfToUse.RegisterPI("ChartImage", InstProcessorIntf);
				
				InstProcessorIntf = new RG_ChartLegendIP.TRG_ChartLegendIP();
				RG_IntfToUse.RegisterPI("ChartLegend", InstProcessorIntf);
				
				InstProcessorIntf = new RG_ChartDetailsIP.TRG_ChartDetailsIP();
				RG_IntfToUse.RegisterPI("ChartDetails", InstProcessorIntf);
				
				InstProcessorIntf = new RG_ChartNotesIP.TRG_ChartNotesIP();
				RG_IntfToUse.RegisterPI("ChartNotes", InstProcessorIntf);
				
				InstProcessorIntf = new RG_ChartDescIP.TRG_ChartDescIP();
				RG_IntfToUse.RegisterPI("ChartDescription", InstProcessorIntf);
				
				m_pLogger.Log(RCW_PCLogger.LogLevel.LOG_DEBUGINFO, "TLra_AnalysisServerCOMInterface.RegisterInstProcessors has finished.", "", -1);
			}
			catch (Exception E)
			{
				m_pLogger.Log(RCW_PCLogger.LogLevel.LOG_ERROR, "TLra_AnalysisServerCOMInterface.RegisterInstProcessors cannot be performed. Error description is " + E.Message, "", -1);
				throw;
			}
		}
		
		void ILra_AnalysisServerCOMInterface.RegisterInstProcessors(RCW_ReportGeneratorLib.IRG_Facade ReportGenerator)
		{
			this.RegisterInstProcessors(ReportGenerator);
		}
		
		/// <summary>
		/// Delegates to the static report-generator method and hands its return value back through
		/// the out parameter for COM.
		/// </summary>
		protected internal virtual void UpdateHtmlReportSummary(string HtmlReportFile, string KeyName, string KeyValue, out object RetVal)
		{
			RetVal = LraReportGen.TLra_ReportGen.UpdateHtmlReportSummary(HtmlReportFile, KeyName, KeyValue);
		}
		
		void ILra_AnalysisServerCOMInterface.UpdateHtmlReportSummary(string HtmlReportFile, string KeyName, string KeyValue, out object RetVal)
		{
			this.UpdateHtmlReportSummary(HtmlReportFile, KeyName, KeyValue, out RetVal);
		}

		// The template is a path, or a file name in the dat folder; the report goes into the session folder.
		protected internal void CreateRichReports(string aTemplateName)
		{
			try
			{
				m_pLogger.Log(RCW_PCLogger.LogLevel.LOG_DEBUGINFO, "TLra_AnalysisServerCOMInterface.CreateRichReports has entered. Template is " + aTemplateName, "", -1);
				// A name that is not an existing file is looked up in the dat folder. For
				// "Tpl.xml" the report is written to m_WorkSpacePath + "\Tpl.html", and with no
				// session open that becomes a root-relative "\Tpl.html".
				string TemplateFile = SysUtils.FileExists(aTemplateName) ? aTemplateName : Lra_Functions.GetDatDirectoryPath() + aTemplateName;
				m_ReportGenerator.GenerateReport(TemplateFile, m_WorkSpacePath + "\\" + SysUtils.ChangeFileExt(SysUtils.ExtractFileName(TemplateFile), ".html"));
				m_pLogger.Log(RCW_PCLogger.LogLevel.LOG_DEBUGINFO, "TLra_AnalysisServerCOMInterface.CreateRichReports has finished.", "", -1);
			}
			catch (Exception E)
			{
				m_pLogger.Log(RCW_PCLogger.LogLevel.LOG_ERROR, "TLra_AnalysisServerCOMInterface.CreateRichReports cannot be performed. Error description is " + E.Message, "", -1);
				throw;
			}
		}

		void ILra_AnalysisServerCOMInterface.CreateRichReports(string aTemplateName)
		{
			this.CreateRichReports(aTemplateName);
		}
    }
}
