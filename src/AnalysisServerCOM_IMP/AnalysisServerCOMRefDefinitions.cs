/*
 * Defines the unit class for AnalysisServerCOM_IMP and a metaclass for each of six classes that
 * implement AnalysisServerCOM_TLB interfaces. The unit's static constructor forces the static
 * constructors of the units it depends on to run in a fixed order, then calls its own
 * initialization hook. Any first use of a static member of the unit therefore finds all of those
 * units ready. Each MetaClass records the type handle of the class it describes, keeps one shared
 * Instance created in its static constructor, and builds new objects through Create.
 * LogCallbackFunc sends a message to the shared logger for this unit's folder at info level, and
 * does nothing when no logger is returned.
 */
namespace AnalysisServerCOM_IMP.Units {
	using Borland.Delphi;
	using System;
	
	
    /// <summary>
    /// Represents the Delphi unit AnalysisServerCOM_IMP.
    /// </summary>
    public sealed class AnalysisServerCOM_IMP {
        
        /// <summary>
        /// Represents the Delphi constant PCLOGGER_FOLDER_NAME.
        /// </summary>
        public const string PCLOGGER_FOLDER_NAME = "AnalysisServerCOM";

        /// <summary>
        /// Represents the Delphi variable g_ImportFinishedEvent.
        /// </summary>
        internal static Borland.Vcl.TEvent g_ImportFinishedEvent;

        /// <summary>
        /// Runs once, before the first use of any static member of the unit class.
        /// RuntimeHelpers.RunClassConstructor executes a type's static constructor only if it has
        /// not run yet. Units already initialized elsewhere are skipped, so none of the calls below
        /// initializes a unit twice. The order of the calls sets the order in which the dependent
        /// units initialize, so moving a unit ahead of one it relies on changes what that unit
        /// finds during its own setup.
        /// </summary>
        static AnalysisServerCOM_IMP() {
            // Borland.Delphi.Units.System is initialized before every other unit in this list.
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(
                    typeof(Borland.Delphi.Units.System).TypeHandle);
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(
                    typeof(Borland.Vcl.Units.ComObj).TypeHandle);
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(
                    typeof(Borland.Vcl.Units.ActiveX).TypeHandle);
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(
                    typeof(Borland.Vcl.Units.SysUtils).TypeHandle);
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(
                    typeof(AnalysisServerCOM_TLB.Units.AnalysisServerCOM_TLB).TypeHandle);
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(
                    typeof(LraResult.Units.LraResult).TypeHandle);
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(
                    typeof(Borland.Vcl.Units.Classes).TypeHandle);
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(
                    typeof(LraChartViewFactory.Units.LraChartViewFactory).TypeHandle);
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(
                    typeof(LraChartForm.Units.LraChartForm).TypeHandle);
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(
                    typeof(LraSeries.Units.LraSeries).TypeHandle);
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(
                    typeof(groupbydata.Units.groupbydata).TypeHandle);
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(
                    typeof(dimension.Units.dimension).TypeHandle);
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(
                    typeof(Borland.Vcl.Units.Graphics).TypeHandle);
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(
                    typeof(LraSingleChartFrm.Units.LraSingleChartFrm).TypeHandle);
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(
                    typeof(MyIniFiles.Units.MyIniFiles).TypeHandle);
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(
                    typeof(LRView.Units.LRView).TypeHandle);
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(
                    typeof(UserNotes.Units.UserNotes).TypeHandle);
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(
                    typeof(LraConstants.Units.LraConstants).TypeHandle);
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(
                    typeof(Borland.Vcl.Units.FileCtrl).TypeHandle);
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(
                    typeof(Lra_Functions.Units.Lra_Functions).TypeHandle);
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(
                    typeof(LRTypes.Units.LRTypes).TypeHandle);
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(
                    typeof(LraSummaryData.Units.LraSummaryData).TypeHandle);
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(
                    typeof(LraChart.Units.LraChart).TypeHandle);
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(
                    typeof(LraChartFactory.Units.LraChartFactory).TypeHandle);
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(
                    typeof(LraOverlayForm.Units.LraOverlayForm).TypeHandle);
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(
                    typeof(UIGeneralClasses.Units.UIGeneralClasses).TypeHandle);
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(
                    typeof(graphmetadatainfo.Units.graphmetadatainfo).TypeHandle);
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(
                    typeof(filterdata.Units.filterdata).TypeHandle);
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(
                    typeof(COMstrings.Units.COMstrings).TypeHandle);
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(
                    typeof(LraGlobals.Units.LraGlobals).TypeHandle);
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(
                    typeof(Workarounds.Units.Workarounds).TypeHandle);
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(
                    typeof(RG_Constants.Units.RG_Constants).TypeHandle);
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(
                    typeof(RG_AnalysisInterfaces.Units.RG_AnalysisInterfaces).TypeHandle);
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(
                    typeof(Borland.Vcl.Units.Variants).TypeHandle);
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(
                    typeof(Borland.Vcl.Units.Windows).TypeHandle);
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(
                    typeof(JPEGWorkarounds.Units.JPEGWorkarounds).TypeHandle);
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(
                    typeof(PCLoggerFactory.Units.PCLoggerFactory).TypeHandle);
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(
                    typeof(FlowFilterHelper.Units.FlowFilterHelper).TypeHandle);
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(
                    typeof(SaveWorkspaceLogic.Units.SaveWorkspaceLogic).TypeHandle);
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(
                    typeof(FlowSettingsPersistency.Units.FlowSettingsPersistency).TypeHandle);
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(
                    typeof(SLASettings.Units.SLASettings).TypeHandle);
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(
                    typeof(SLAConstants.Units.SLAConstants).TypeHandle);
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(
                    typeof(SLARulesInf.Units.SLARulesInf).TypeHandle);
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(
                    typeof(SLASupervisor.Units.SLASupervisor).TypeHandle);
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(
                    typeof(SLARules.Units.SLARules).TypeHandle);
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(
                    typeof(SLAThresholds.Units.SLAThresholds).TypeHandle);
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(
                    typeof(SLAEnginePersistencyInf.Units.SLAEnginePersistencyInf).TypeHandle);
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(
                    typeof(ErrorsDataConstants.Units.ErrorsDataConstants).TypeHandle);
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(
                    typeof(ErrorsDataEnginePersistencyInf.Units.ErrorsDataEnginePersistencyInf).TypeHandle);
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(
                    typeof(Series.Units.Series).TypeHandle);
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(
                    typeof(LraReportGen.Units.LraReportGen).TypeHandle);
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(
                    typeof(LraUpdateVer.Units.LraUpdateVer).TypeHandle);
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(
                    typeof(LraChartData.Units.LraChartData).TypeHandle);
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(
                    typeof(Lra_UINamesMap.Units.Lra_UINamesMap).TypeHandle);
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(
                    typeof(RG_ChartDescIP.Units.RG_ChartDescIP).TypeHandle);
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(
                    typeof(RG_ChartDetailsIP.Units.RG_ChartDetailsIP).TypeHandle);
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(
                    typeof(RG_ChartImageIP.Units.RG_ChartImageIP).TypeHandle);
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(
                    typeof(RG_ChartLegendIP.Units.RG_ChartLegendIP).TypeHandle);
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(
                    typeof(RG_ChartNotesIP.Units.RG_ChartNotesIP).TypeHandle);
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(
                    typeof(RG_MeasurementDescIP.Units.RG_MeasurementDescIP).TypeHandle);
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(
                    typeof(RG_ResultFilesIP.Units.RG_ResultFilesIP).TypeHandle);
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(
                    typeof(RG_RunTimeSettingsIP.Units.RG_RunTimeSettingsIP).TypeHandle);
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(
                    typeof(RG_ScenarioSummaryIP.Units.RG_ScenarioSummaryIP).TypeHandle);
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(
                    typeof(RG_SchedulerInfoIP.Units.RG_SchedulerInfoIP).TypeHandle);
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(
                    typeof(RG_ScriptsIP.Units.RG_ScriptsIP).TypeHandle);
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(
                    typeof(RG_TerminologyIP.Units.RG_TerminologyIP).TypeHandle);
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(
                    typeof(RG_TopTransacionsIP.Units.RG_TopTransacionsIP).TypeHandle);
            // SyncObjs is initialized here, after the report and chart units listed above and
            // before SessionMgr and the units that follow it.
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(
                    typeof(Borland.Vcl.Units.SyncObjs).TypeHandle);
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(
                    typeof(SessionMgr.Units.SessionMgr).TypeHandle);
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(
                    typeof(BreakdownMgrData.Units.BreakdownMgrData).TypeHandle);
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(
                    typeof(GeneralClasses.Units.GeneralClasses).TypeHandle);
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(
                    typeof(Borland.Vcl.Units.IniFiles).TypeHandle);
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(
                    typeof(Chart.Units.Chart).TypeHandle);
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(
                    typeof(TeEngine.Units.TeEngine).TypeHandle);
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(
                    typeof(Borland.Vcl.Units.Controls).TypeHandle);
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(
                    typeof(Borland.Vcl.Units.Types).TypeHandle);
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(
                    typeof(TeeProcs.Units.TeeProcs).TypeHandle);
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(
                    typeof(ValuesData.Units.ValuesData).TypeHandle);
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(
                    typeof(data.Units.data).TypeHandle);
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(
                    typeof(DirsCollection.Units.DirsCollection).TypeHandle);
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(
                    typeof(SLASupervisorInf.Units.SLASupervisorInf).TypeHandle);
            // Runs only after every unit above has been initialized, so code placed in the hook
            // can rely on all of them.
            ThisClassStaticConstructor();
        }
        
        /// <summary>
        /// Writes LogMsg to the SDK logger kept under PCLOGGER_FOLDER_NAME, at info level. The
        /// logger is fetched through the singleton on every call rather than held in a field, so
        /// each message goes to whatever instance GetInstance returns at that moment. The empty
        /// string and -1 are passed as they stand on each call.
        /// </summary>
        public static void LogCallbackFunc(System.String LogMsg) {
            var Logger = PCLoggerFactory.TPCLoggerSingleton.GetInstance(PCLoggerFactory.TPCLoggerSingleton.TPCLoggerEntity.entSDK, PCLOGGER_FOLDER_NAME);
            // When GetInstance yields null, the message is dropped and this method raises nothing
            // of its own.
            if(Logger != null)
                Logger.Log(RCW_PCLogger.LogLevel.CONST_Info, LogMsg, "", -1);
        }
        
		/// <summary>
		/// Its body is empty. A first outside call to it triggers the unit's static constructor,
		/// which calls it once, and then the outside call runs it again. Any code added here must
		/// therefore cope with running twice.
		/// </summary>
		public static void ThisClassStaticConstructor() {
        }

		/// <summary>
		/// Holds one private static field typed as each class declared in this unit, six in all, so
		/// the unit class carries a typed reference to every one of them; each field is named after
		/// its own type.
		/// </summary>
		private static class UnitTypeReferences
		{
			private static TLra_AnalysisServerCOMInterface TLra_AnalysisServerCOMInterface;
			private static TLraCOM_ResultManager TLraCOM_ResultManager;
			private static TLraCOM_ReportManager TLraCOM_ReportManager;
			private static TLraCOM_Result TLraCOM_Result;
			private static TLraCOM_Report TLraCOM_Report;
			private static TLra_Statistics TLra_Statistics;
		}
    }
}


namespace AnalysisServerCOM_IMP {

	using Borland.Delphi;
	using System;
	

	/// <summary>
    /// Represents the Delphi class TLra_AnalysisServerCOMInterface.
    /// </summary>
	[TUnitName("AnalysisServerCOM_IMP")]
    public partial class TLra_AnalysisServerCOMInterface : AnalysisServerCOM_TLB.ILra_AnalysisServerCOMInterface, IDisposable {
        [System.Runtime.InteropServices.ComVisible(false)]
        [System.CLSCompliant(false)]
        public partial class MetaClass : Borland.Delphi.TClass {
			
            /// <summary>
            /// Binds the metaclass to TLra_AnalysisServerCOMInterface by storing its runtime type
            /// handle in the inherited FInstanceTypeHandle field. Every MetaClass in this file
            /// follows the same pattern for its own outer class.
            /// </summary>
            public MetaClass() {
                FInstanceTypeHandle = typeof(TLra_AnalysisServerCOMInterface).TypeHandle;
            }
            
			/// <summary>
			/// Shared metaclass object for this class. It is set once by the static constructor
			/// below, and nothing else in the shown code writes it.
			/// </summary>
			public static MetaClass Instance;
			static MetaClass() {
				// Instance is assigned before the outer class's static constructor is forced to
				// run. If that constructor reads MetaClass.Instance on the same thread, the
				// runtime lets it see the partly initialized metaclass, and it finds this object
				// already set rather than null.
				Instance = new MetaClass();
				System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(
						typeof(TLra_AnalysisServerCOMInterface).TypeHandle);
			}

			/// <summary>
			/// Returns a fresh TLra_AnalysisServerCOMInterface typed as object, so callers cast it
			/// back to the class or to ILra_AnalysisServerCOMInterface. Because the method is
			/// virtual, a derived metaclass can return a different object.
			/// </summary>
			public virtual object Create() {
				System.Object result = new TLra_AnalysisServerCOMInterface();
				return result;
			}
        }
    }

	/// <summary>
    /// Represents the Delphi class TLraCOM_ReportManager.
    /// </summary>
	[TUnitName("AnalysisServerCOM_IMP")]
    public partial class TLraCOM_ReportManager : AnalysisServerCOM_TLB.ILra_ReportManager, IDisposable {
        [System.Runtime.InteropServices.ComVisible(false)]
        [System.CLSCompliant(false)]
        public partial class MetaClass : Borland.Delphi.TClass {
			
            /// <summary>
            /// Same binding as the metaclass above, with TLraCOM_ReportManager's handle stored
            /// instead.
            /// </summary>
            public MetaClass() {
                FInstanceTypeHandle = typeof(TLraCOM_ReportManager).TypeHandle;
            }
            
			public static MetaClass Instance;
			static MetaClass() {
				// As with the other metaclasses, Instance exists before TLraCOM_ReportManager's
				// static constructor is run.
				Instance = new MetaClass();
				System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(
						typeof(TLraCOM_ReportManager).TypeHandle);
			}

			/// <summary>
			/// Each call builds a new report manager through its parameterless constructor. No
			/// object is cached or shared between calls.
			/// </summary>
			public virtual object Create() {
				System.Object result = new TLraCOM_ReportManager();
				return result;
			}
        }
	}
	/// <summary>
    /// Represents the Delphi class TLraCOM_Report.
    /// </summary>
	[TUnitName("AnalysisServerCOM_IMP")]
    public partial class TLraCOM_Report : AnalysisServerCOM_TLB.ILra_Report, IDisposable {
        [System.Runtime.InteropServices.ComVisible(false)]
        [System.CLSCompliant(false)]
        public partial class MetaClass : Borland.Delphi.TClass {
			
            /// <summary>
            /// Stores TLraCOM_Report's type handle, so this metaclass describes report objects and
            /// not the manager that owns them.
            /// </summary>
            public MetaClass() {
                FInstanceTypeHandle = typeof(TLraCOM_Report).TypeHandle;
            }
            
			public static MetaClass Instance;
			static MetaClass() {
				// Assigned first, so the forced static constructor of TLraCOM_Report can already
				// reach this metaclass.
				Instance = new MetaClass();
				System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(
						typeof(TLraCOM_Report).TypeHandle);
			}

			/// <summary>
			/// Returns a new, independent TLraCOM_Report on every call, typed as object.
			/// </summary>
			public virtual object Create() {
				System.Object result = new TLraCOM_Report();
				return result;
			}
        }
	}
	/// <summary>
    /// Represents the Delphi class TLra_Statistics.
    /// </summary>
	[TUnitName("AnalysisServerCOM_IMP")]
    public partial class TLra_Statistics : AnalysisServerCOM_TLB.ILra_Statistics, IDisposable {
        [System.Runtime.InteropServices.ComVisible(false)]
        [System.CLSCompliant(false)]
        public partial class MetaClass : Borland.Delphi.TClass {
			
            /// <summary>
            /// Stores TLra_Statistics' type handle in the inherited field.
            /// </summary>
            public MetaClass() {
                FInstanceTypeHandle = typeof(TLra_Statistics).TypeHandle;
            }
            
			public static MetaClass Instance;
			static MetaClass() {
				// Same two-step order: the shared metaclass first, then the TLra_Statistics static
				// constructor.
				Instance = new MetaClass();
				System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(
						typeof(TLra_Statistics).TypeHandle);
			}

			/// <summary>
			/// Unlike the other five metaclasses, Create here takes a TLraCOM_ReportManager and
			/// passes it straight to the TLra_Statistics constructor. Statistics objects built this
			/// way are therefore tied to the report manager given. A null argument is handed on
			/// without any check at this level.
			/// </summary>
			public virtual object Create(TLraCOM_ReportManager AReportManager) {
				System.Object result = new TLra_Statistics(AReportManager);
				return result;
			}
        }
	}
	/// <summary>
    /// Represents the Delphi class TLraCOM_ResultManager.
    /// </summary>
	[TUnitName("AnalysisServerCOM_IMP")]
    public partial class TLraCOM_ResultManager : AnalysisServerCOM_TLB.ILra_ResultManager, IDisposable {
        [System.Runtime.InteropServices.ComVisible(false)]
        [System.CLSCompliant(false)]
        public partial class MetaClass : Borland.Delphi.TClass {
			
            /// <summary>
            /// Stores TLraCOM_ResultManager's type handle, pairing this metaclass with the
            /// result-side manager as the one above pairs with the report side.
            /// </summary>
            public MetaClass() {
                FInstanceTypeHandle = typeof(TLraCOM_ResultManager).TypeHandle;
            }
            
			public static MetaClass Instance;
			static MetaClass() {
				// Instance is set before TLraCOM_ResultManager's static constructor is forced,
				// matching the other metaclasses.
				Instance = new MetaClass();
				System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(
						typeof(TLraCOM_ResultManager).TypeHandle);
			}

			/// <summary>
			/// Builds a new result manager through its parameterless constructor on each call.
			/// </summary>
			public virtual object Create() {
				System.Object result = new TLraCOM_ResultManager();
				return result;
			}
        }
	}
	/// <summary>
    /// Represents the Delphi class TLraCOM_Result.
    /// </summary>
	[TUnitName("AnalysisServerCOM_IMP")]
    public partial class TLraCOM_Result : AnalysisServerCOM_TLB.ILra_Result, IDisposable {
        [System.Runtime.InteropServices.ComVisible(false)]
        [System.CLSCompliant(false)]
        public partial class MetaClass : Borland.Delphi.TClass {
			
            /// <summary>
            /// Stores TLraCOM_Result's type handle. This is the last of the six metaclass bindings
            /// in the file.
            /// </summary>
            public MetaClass() {
                FInstanceTypeHandle = typeof(TLraCOM_Result).TypeHandle;
            }
            
			public static MetaClass Instance;
			static MetaClass() {
				// Creates the shared metaclass, then runs TLraCOM_Result's static constructor,
				// keeping the order used by every metaclass here.
				Instance = new MetaClass();
				System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(
						typeof(TLraCOM_Result).TypeHandle);			}

			/// <summary>
			/// Returns a new TLraCOM_Result typed as object. Callers cast it to the class or to
			/// ILra_Result before use.
			/// </summary>
			public virtual object Create() {
				System.Object result = new TLraCOM_Result();
				return result;
			}
        }
    }
}
