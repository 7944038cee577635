/*
 * Wraps one analysis result, held in m_Result, behind the ILra_Result COM interface. Each
 * interface member is implemented explicitly and forwards to a protected internal method of the
 * same name. The wrapped result is set through NewLoad, or directly by the result manager in
 * AddLra_Result. GetSLAResult narrows the result's SLA supervisor to a time range, recalculates it
 * and returns its total as an int. UpdateSlaSupervisor reloads the SLA rules from disk and
 * recalculates without changing the filter. Dispose only clears the reference and does not free
 * the wrapped result.
 */
namespace AnalysisServerCOM_IMP
{
	using AnalysisServerCOM_TLB;
	using Borland.Delphi;
	using Borland.Vcl;
	using LraResult;
	using PCLoggerFactory;
	using RCW_PCLogger;
	using System;
	using System.Reflection;
	using System.Runtime.InteropServices;

	[TUnitName(@"AnalysisServerCOM_IMP")]
	public partial class TLraCOM_Result : ILra_Result, IDisposable
	{
		/// <summary>
		/// Guards Dispose so its body runs at most once.
		/// </summary>
		protected internal bool Disposed_;
		/// <summary>
		/// Shared logger singleton for the SDK entity, fetched in the constructor and used by the
		/// constructor and Dispose.
		/// </summary>
		internal TPCLoggerSingleton m_pLogger;
		/// <summary>
		/// Null until NewLoad or the manager assigns it, and null again after Dispose. Only
		/// GetSLAResult checks it for null; GetResultName, GetSlaSupervisor and UpdateSlaSupervisor
		/// dereference it directly.
		/// </summary>
		protected internal TLra_Result m_Result;

		protected internal int GetDatabase()
		{
			int result;
			result = 0;
			return result;
		}
		int ILra_Result.GetDatabase()
		{
			return GetDatabase();
		}

		protected internal void Load([In] string ResultPath)
		{
		}
		void ILra_Result.Load(string ResultPath)
		{
			Load(ResultPath);
		}

		/// <summary>
		/// Replaces the wrapped result reference without disposing or freeing the previous one.
		/// </summary>
		protected internal void NewLoad(TLra_Result ResultObj)
		{
			m_Result = ResultObj;
		}

		protected internal string GetResultName()
		{
			string result;
			result = m_Result.ResultName;
			return result;
		}
		string ILra_Result.GetResultName()
		{
			return GetResultName();
		}

		protected internal TLra_Result GetResultObject()
		{
			TLra_Result result;
			result = m_Result;
			return result;
		}
		TLra_Result ILra_Result.GetResultObject()
		{
			return GetResultObject();
		}

		/// <summary>
		/// Builds a time filter, pushes it into the result's SLA supervisor, recalculates, and
		/// returns the total SLA result as an int.
		/// </summary>
		protected internal int GetSLAResult(double fromTime, double toTime)
		{
			int result;
			filterdata.TLra_FilterData curFilterObj;
			AnalysisServerCOM_IMP.Units.AnalysisServerCOM_IMP.LogCallbackFunc(@"TLraCOM_Result.GetSLAResult entered");
			if (m_Result != null)
			{
				curFilterObj = new filterdata.TLra_FilterData();
				// The helper is built from the result's Father, cast with `as`, so it receives
				// null if Father is not a TLra_ResultMgr.
				var filterHelper = new FlowFilterHelper.TFlowFilterHelper(m_Result.Father as LraResult.TLra_ResultMgr);
				LRTypes.TRangePair timeRange;
				// A given range is used only when both bounds differ from -1. For example, (10,
				// 60) filters to [10, 60], while (-1, 60) or (10, -1) both fall back to the whole
				// run, from 0 to the result's relative end time.
				if (fromTime != -1 && toTime != -1)
				{
					timeRange.min = fromTime;
					timeRange.max = toTime;
				}
				else
				{
					timeRange.min = 0;
					timeRange.max = m_Result.EndTime.RelativeTime;
				}
				// AddTimeRangeFilter returns the filter object, and that returned object is the
				// one passed to the supervisor.
				curFilterObj = filterHelper.AddTimeRangeFilter(curFilterObj, timeRange);
				{
					var supervisor = m_Result.SLASupervisor as SLASupervisor.TSLASupervisor;
					// SetFilter must come before SetRulesData and CalculateSLAs so that the
					// calculation sees the requested range.
					supervisor.SetFilter(curFilterObj);
					supervisor.SetRulesData();
					supervisor.CalculateSLAs();
				}
				// Read through the abstract supervisor after the calculation, so it reflects the
				// filter just applied.
				result = (int) m_Result.SLASupervisor.GetTotalSLAResult();
				AnalysisServerCOM_IMP.Units.AnalysisServerCOM_IMP.LogCallbackFunc(@"TLraCOM_Result.GetSLAResult exited and calulated the result");
			}
			else
			{
				AnalysisServerCOM_IMP.Units.AnalysisServerCOM_IMP.LogCallbackFunc(@"TLraCOM_Result.GetSLAResult exited, no calculations since the result is empty");
				// 3 is returned when no result is wrapped, and no SLA calculation runs.
				result = 3;
			}
			return result;
		}
		int ILra_Result.GetSLAResult(double fromTime, double toTime)
		{
			return GetSLAResult(fromTime, toTime);
		}

		protected internal SLASupervisorInf.TSLaSupervisorAbstract GetSlaSupervisor()
		{
			return m_Result.SLASupervisor;
		}
		SLASupervisorInf.TSLaSupervisorAbstract ILra_Result.GetSlaSupervisor()
		{
			return GetSlaSupervisor();
		}

		/// <summary>
		/// Reloads the SLA rules XML for this result's database id and recalculates. For ResIdInDB
		/// = 5, the directory key is "SLARules5", and "SLAConfiguration.xml" is appended directly
		/// to the path that GetDirPath returns. If the file cannot be read, File.ReadAllText throws
		/// before SLAConfigString changes and before any recalculation.
		/// </summary>
		protected internal void UpdateSlaSupervisor()
		{
			AnalysisServerCOM_IMP.Units.AnalysisServerCOM_IMP.LogCallbackFunc(@"TLraCOM_Result.UpdateSlaSupervisor entered");
			var resultMgr = m_Result.Father as LraResult.TLra_ResultMgr;
			m_Result.SLAConfigString = System.IO.File.ReadAllText(resultMgr.DirsCollection.GetDirPath("SLARules" + Borland.Vcl.Units.SysUtils.IntToStr(m_Result.ResIdInDB)) + "SLAConfiguration.xml");
			var supervisor = m_Result.SLASupervisor as SLASupervisor.TSLASupervisor;
			// No SetFilter call is made here, so the supervisor keeps whatever filter it already
			// holds.
			supervisor.SetRulesData();
			supervisor.CalculateSLAs();
			AnalysisServerCOM_IMP.Units.AnalysisServerCOM_IMP.LogCallbackFunc(@"TLraCOM_Result.UpdateSlaSupervisor exited and recalculated the SLAs");
		}
		void ILra_Result.UpdateSlaSupervisor()
		{
			UpdateSlaSupervisor();
		}

		[return: Borland.Vcl.HRESULT()]
		protected internal int GetScenarioTime(out int StratTime, out int EndTime)
		{
			int result = default;
			StratTime = default;
			EndTime = default;
			return result;
		}
		int ILra_Result.GetScenarioTime(out int StratTime, out int EndTime)
		{
			return GetScenarioTime(out StratTime, out EndTime);
		}

		[return: Borland.Vcl.HRESULT()]
		protected internal int GetAllTransactionsList(out string TransactionsList)
		{
			int result = default;
			TransactionsList = default;
			return result;
		}

		/// <summary>
		/// Logs entry and exit, and rethrows any exception after logging it at error level.
		/// </summary>
		public TLraCOM_Result()
		{
			m_pLogger = PCLoggerFactory.TPCLoggerSingleton.GetInstance(PCLoggerFactory.TPCLoggerSingleton.TPCLoggerEntity.entSDK, AnalysisServerCOM_IMP.Units.AnalysisServerCOM_IMP.PCLOGGER_FOLDER_NAME);
			try
			{
				m_pLogger.Log(LogLevel.LOG_DEBUG, @"TLraCOM_Result.Create has entered.", "", -1);

				m_pLogger.Log(LogLevel.LOG_DEBUG, @"TLraCOM_Result.Create has finished.", "", -1);
			}
			catch (Exception E)
			{
				m_pLogger.Log(LogLevel.LOG_ERROR, @"TLraCOM_Result.Create cannot be performed. Error description is " + E.Message, "", -1);
				throw;
			}
		}

		public virtual void Dispose()
		{
			if (!Disposed_)
			{
				m_pLogger.Log(LogLevel.LOG_DEBUG, @"TLraCOM_Result.Destroy has entered.", "", -1);
				// Only drops the reference. The TLra_Result stays owned by the internal result
				// manager.
				m_Result = null;
				m_pLogger.Log(LogLevel.LOG_DEBUG, @"TLraCOM_Result.Destroy has finished.", "", -1);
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
		public static string ClassName(TLraCOM_Result.MetaClass Self)
		{
			return TObjectHelper.ClassName(Self);
		}
		[TMethod(4u)]
		public static bool ClassNameIs(TLraCOM_Result.MetaClass Self, [In] string Name)
		{
			return TObjectHelper.ClassNameIs(Self, Name);
		}
		[return: Borland.Delphi.TAliasType(typeof(TClass))]
		[TMethod(4u)]
		public static TClass ClassParent(TLraCOM_Result.MetaClass Self)
		{
			return TObjectHelper.ClassParent(Self);
		}
		[TMethod(4u)]
		public static Type ClassInfo(TLraCOM_Result.MetaClass Self)
		{
			return TObjectHelper.ClassInfo(Self);
		}
		[TMethod(4u)]
		public static bool InheritsFrom(TLraCOM_Result.MetaClass Self, TClass AClass)
		{
			return TObjectHelper.InheritsFrom(Self, AClass);
		}
		[TMethod(4u)]
		public static MemberInfo MethodAddress(TLraCOM_Result.MetaClass Self, [In] string AName)
		{
			return TObjectHelper.MethodAddress(Self, AName);
		}
		[TMethod(4u)]
		public static string MethodName(TLraCOM_Result.MetaClass Self, MemberInfo ACode)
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
		/// Forces the class constructor of Units.AnalysisServerCOM_IMP to run first, so its
		/// statics, such as PCLOGGER_FOLDER_NAME used here, are initialized before any instance is
		/// created.
		/// </summary>
		static TLraCOM_Result()
		{
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Units.AnalysisServerCOM_IMP).TypeHandle);
		}
	}
}
