namespace AnalysisServerCOM_IMP
{
    using System;
    using System.Collections;

    using Borland.Delphi;
    using Borland.Vcl;
    using Borland.Vcl.Units;
    using AnalysisServerCOM_TLB;
    using LraChart;
    using LraResult;
    using LraChartData;
    using LRTypes;
    using PCLoggerFactory;
    using LraConstants;
    using SLARules;
    using SLARulesInf;
    using SLARulesResult;
    using SLASupervisor;
    using SLAThresholds;

    using filterdata;
    using RCW_PCLogger;
        
    [Borland.Delphi.TUnitNameAttribute("AnalysisServerCOM_IMP")]
    public partial class TLra_Statistics : ILra_Statistics, System.IDisposable
    {
        internal TLraCOM_ReportManager m_ReportManager;
        internal TPCLoggerSingleton m_pLogger;
        protected internal bool Disposed_ = false;

        internal int GetLocationInSafeArray(double value, [OleVariant()]
        object vals)
        {
            int i = 0;
            double TempVal = GetCorrectBound(value);
            for (i = Variants.VarArrayLowBound((OleVariantHelper.op_Implicit(vals)), 1); i <= Variants.VarArrayHighBound((OleVariantHelper.op_Implicit(vals)), 1); i++)
            {
                if (TempVal == OleVariantHelper.op_Implicit(OleVariantHelper.get_Items(vals, new int[] { i })))
                {
                    return i;
                }
            }
            return -1;
        }

        internal void FillMatrixRowAccordingToRule(int rowId, ISLARuleDef ruleDef, ISLARuleResult ruleResult, [OleVariant()]
        object baseValues, System.Array matrix)
        {
            if (rowId < 0 || ruleDef == null || matrix == null || ruleResult == null)
            {
                return;
            }
            try
            {
                if (ruleDef is SLALoadRuleDef && (ruleDef as SLALoadRuleDef).CriteriaMeasurement != "None")
                {
                    ArrayList SLAThresholdsArray = (ruleDef as SLALoadRuleDef).ThresholdsContainer.ThresholdsCollection;
                    foreach (SLAThreshold SLAThresholdElement in SLAThresholdsArray)
                    {
                        double StartVal = GetCorrectBound(SLAThresholdElement.StartLoadValue);
                        double EndVal = GetCorrectBound(SLAThresholdElement.EndLoadValue);
                        matrix.SetValue(ruleResult.GetActualResult(StartVal, EndVal), rowId, GetLocationInSafeArray(EndVal, baseValues));
                    }
                    return;
                }
                // for the simple case -1, -2 are assigned to StartVal and EndVal
                if (ruleDef is SLASimpleRuleDef)
                {
                    double StartVal = -1.0;
                    double EndVal = -2.0;
                    matrix.SetValue(ruleResult.GetActualResult(StartVal, EndVal), rowId, GetLocationInSafeArray(-1.0, baseValues));
                    return;
                }
                // for the simple case -1, -2 are assigned to StartVal and EndVal
                if (ruleDef is SLALoadRuleDef && (ruleDef as SLALoadRuleDef).CriteriaMeasurement == "None")
                {
                    double StartVal = -1.0;
                    double EndVal = -2.0;
                    matrix.SetValue(ruleResult.GetActualResult(StartVal, EndVal), rowId, GetLocationInSafeArray(-1.0, baseValues));
                    return;
                }
            }
            catch (System.Exception E)
            {
                m_pLogger.Log(LogLevel.ERROR, "TLra_Statistics.FillMatrixRowAccordingToRule cannot be performed. Error description is " + E.Message);
                throw;
            }
        }

        internal double GetCorrectBound(double bound)
        {
            double Result = 0.0;
            if (bound == System.Single.NegativeInfinity)
            {
                Result = -1.0;
            }
            else if (bound == System.Single.PositiveInfinity)
            {
                Result = -2.0;
            }
            else
            {
                Result = bound;
            }
            return Result;
        }

        [return: OleVariant()]
        public object GetMsrsCorrelatedValues([System.Runtime.InteropServices.InAttribute()] string DefFileNameBase, [System.Runtime.InteropServices.InAttribute()] string DefFileNameTo, [OleVariant()]
        object MsrNames, [OleVariant()]
        object BaseMsrValues, double FromTime, double ToTime)
        {
            try
            {
                TLra_ResultMgr ResultManager = m_ReportManager.m_AnalysisServerCOMInterface.m_ResultManager.m_InternalResultManager;
                LraResult.TLra_Result ApplicationResult = ResultManager.GetResult(0);
                m_pLogger.Log(LogLevel.INFO, "TLra_Statistics.GetMsrsCorrelatedValues has entered.");
                AnalysisServerCOM_IMP.Units.AnalysisServerCOM_IMP.LogCallbackFunc("TLra_Statistics.GetMsrsCorrelatedValues entered");

                #region Write content of  SLAConfiguration.xml file to results.
                string fileName = ResultManager.DirsCollection.GetDirPath("SLARules" + SysUtils.IntToStr(ApplicationResult.ResIdInDB)) + "SLAConfiguration.xml";
                System.IO.StreamReader fileStreamReader = new System.IO.StreamReader(fileName);
                string slaConfigString = fileStreamReader.ReadToEnd();
                fileStreamReader.Close();
                ApplicationResult.SLAConfigString = slaConfigString;
                #endregion

                if (ApplicationResult != null)
                {
                    TLra_FilterData FilterData = new TLra_FilterData();

                    FlowFilterHelper.TFlowFilterHelper FilterHelper = new FlowFilterHelper.TFlowFilterHelper(ResultManager);

                    LRTypes.TRangePair FlowRange = new TRangePair();

                    if (FromTime != -1 && ToTime != -1)
                    {
                        FlowRange.min = FromTime;
                        FlowRange.max = ToTime;
                    }
                    else
                    {
                        FlowRange.min = 0;
                        FlowRange.max = ApplicationResult.EndTime.RelativeTime;
                    }
                    FilterData = FilterHelper.AddTimeRangeFilter(FilterData, FlowRange);

                    TSLASupervisor SLASupervisorObj = ApplicationResult.SLASupervisor as TSLASupervisor;
                    SLASupervisorObj.SetFilter(FilterData);
                    ResultManager.UpdateSLAConfiguration();
                    SLASupervisorObj.SetRulesData();
                    SLASupervisorObj.CalculateSLAs();

                    // check format validity for input:
                    if (!Variants.VarIsType((OleVariantHelper.op_Implicit(MsrNames)), Variants.varArray | Variants.varVariant))
                    {
                        m_pLogger.Log(LogLevel.INFO, "TLra_Statistics.GetMsrsCorrelatedValues input parameters error the MsrsNames are not an array of variants.");
                        return null;
                    }
                    if (!Variants.VarIsType((OleVariantHelper.op_Implicit(BaseMsrValues)), Variants.varArray | Variants.varVariant))
                    {
                        m_pLogger.Log(LogLevel.INFO, "TLra_Statistics.GetMsrsCorrelatedValues input parameters error the MsrsValues are not an array of variants.");
                        return null;
                    }

                    object CorrelateVars = OleVariantHelper.op_Implicit(Variants.VarArrayCreate(new int[] {
                Variants.VarArrayLowBound((OleVariantHelper.op_Implicit(MsrNames)), 1),
                Variants.VarArrayHighBound((OleVariantHelper.op_Implicit(MsrNames)), 1),
                Variants.VarArrayLowBound((OleVariantHelper.op_Implicit(BaseMsrValues)), 1),
                Variants.VarArrayHighBound((OleVariantHelper.op_Implicit(BaseMsrValues)), 1) }, Variants.varVariant));

                    System.Array correlatedValues = (CorrelateVars as System.Array);
                    for (int i = Variants.VarArrayLowBound((OleVariantHelper.op_Implicit(MsrNames)), 1); i <= Variants.VarArrayHighBound((OleVariantHelper.op_Implicit(MsrNames)), 1); i++)
                    {
                        for (int j = Variants.VarArrayLowBound((OleVariantHelper.op_Implicit(BaseMsrValues)), 1); j <= Variants.VarArrayHighBound((OleVariantHelper.op_Implicit(BaseMsrValues)), 1); j++)
                        {
                            correlatedValues.SetValue(-1.0, i, j);
                        }
                    }

                    // for each name retrieve its rule def and result
                    for (int i = Variants.VarArrayLowBound((OleVariantHelper.op_Implicit(MsrNames)), 1); i <= Variants.VarArrayHighBound((OleVariantHelper.op_Implicit(MsrNames)), 1); i++)
                    {
                        string Name = OleVariantHelper.op_Implicit(OleVariantHelper.get_Items(MsrNames, new int[] { i }));
                        ISLARuleDef ruleDef = SLASupervisorObj.GetRuleDefinitionByName(Name);
                        ISLARuleResult ruleResult = SLASupervisorObj.GetRuleResultByName(Name);

                        // set per name in result
                        FillMatrixRowAccordingToRule(i, ruleDef, ruleResult, BaseMsrValues, correlatedValues);
                    }

                    CorrelateVars = correlatedValues;


                    m_ReportManager.m_AnalysisServerCOMInterface.CreateSummaryData();
                    m_ReportManager.m_AnalysisServerCOMInterface.SaveSession(m_ReportManager.m_AnalysisServerCOMInterface.m_WorkSpacePath);

                    m_pLogger.Log(LogLevel.INFO, "TLra_Statistics.GetMsrsCorrelatedValues has finished.");
                    return CorrelateVars;
                }
            }
            catch (System.Exception E)
            {
                m_pLogger.Log(LogLevel.ERROR, "TLra_Statistics.GetMsrsCorrelatedValues cannot be performed. Error description is " + E.Message);
            }
            return null;
        }
#if GET_MSRS_CORRELATED_VALUES_OLD
        [return: OleVariant()]
        public object GetMsrsCorrelatedValuesOld([System.Runtime.InteropServices.InAttribute()] string DefFileNameBase, [System.Runtime.InteropServices.InAttribute()] string DefFileNameTo, [OleVariant()]
        object MsrNames, [OleVariant()]
        object BaseMsrValues, double FromTime, double ToTime)
        {
            try
            {
                m_pLogger.Log(LogLevel.INFO, "TLra_Statistics.GetMsrsCorrelatedValues has entered.");
                TLra_Chart FinalChart = null;
                object rett = null;
                rett = OleVariantHelper.op_Implicit(Variants.Null());
                LraResult.TLra_Result[] Results = new LraResult.TLra_Result[1];
                TLra_Chart[] ChartArray = new TLra_Chart[2];
                double ChartStartTime = 0, ChartEndTime = 0;
                string ChartFileName;

                Results[0] = m_ReportManager.m_AnalysisServerCOMInterface.m_ResultManager.m_InternalResultManager.GetResult(0);
                ChartArray[0] = null;
                ChartArray[1] = null;

                // create charts
                FinalChart = null;
                try
                {
                    ChartFileName = Lra_Functions.Units.Lra_Functions.GetDatDirectoryPath() + DefFileNameBase +
                      Borland.Delphi.Units.System.LoadResString(typeof(LraConstants.Units.LraConstants), "LraConstants:GRAPH_EXTENSION");

                    ChartArray[0] = m_ReportManager.m_ChartViewFactory.ChartFactory.CreateChart(ChartFileName, Results, true);

                    ChartFileName = Lra_Functions.Units.Lra_Functions.GetDatDirectoryPath() + DefFileNameTo +
                        Borland.Delphi.Units.System.LoadResString(typeof(LraConstants.Units.LraConstants), "LraConstants:GRAPH_EXTENSION");
                    ChartArray[1] = m_ReportManager.m_ChartViewFactory.ChartFactory.CreateChart(ChartFileName, Results, true);

                    // add discrete filter on every discrete type on the from document
                    if ((Variants.VarType((OleVariantHelper.op_Implicit(MsrNames)))) == 0x200C
                        && ChartArray[1].GetChartDataObject() is TLra_SingleChartData)
                    {
                        TLra_SingleChartData SingleChartData = ChartArray[1].GetChartDataObject() as TLra_SingleChartData;
                        if (SingleChartData.DataObj.GroupByObj.BasicGroupBy.GroupByItemsCount > 0)
                        {
                            string ItemName = "";
                            SingleChartData.DataObj.GroupByObj.BasicGroupBy.GetGroupByItem(0, ref ItemName);
                            using (dimension.TDimensionTool dimTool = new dimension.TDimensionTool((SingleChartData.AddDiscreteFilter(ItemName, OleVariantHelper.op_Implicit(Variants.Null()), true, false))))
                            {
                                if (dimTool.Dimension != null)
                                {
                                    dimTool.AddValuesFromVariant(MsrNames);
                                    SingleChartData.DataChanged = true;
                                }
                            }
                        }
                    }

                    FinalChart = m_ReportManager.m_ChartViewFactory.ChartFactory.CreateChart(LRTypes.TLra_ChartType.CORRELATION_CHART, ChartArray, "");
                    TLra_CorrelateData chartData = (TLra_CorrelateData)(FinalChart.GetChartDataObject());

                    //Check time filter (only for when there is full time filtered) and set it
                    if (FromTime >= 0 || ToTime >= 0)
                    {
                        chartData.GetTimeFilter(ref ChartStartTime, ref ChartEndTime);

                        if (FromTime < 0) FromTime = ChartStartTime;
                        if (ToTime < 0) ToTime = ChartEndTime;

                        if (FromTime <= ToTime)
                        {
                            if ((FromTime != ChartStartTime) || (ToTime != ChartEndTime))
                                chartData.SetTimeFilter(FromTime, ToTime, false);
                        }
                    }

                    rett = GetCorrelatedValues(FinalChart, MsrNames, BaseMsrValues);
                }

                finally
                {
                    TObjectHelper.Free(ChartArray[0]);
                    TObjectHelper.Free(ChartArray[1]);
                    TObjectHelper.Free(FinalChart);
                }

                m_ReportManager.m_AnalysisServerCOMInterface.CreateSummaryData();
                m_ReportManager.m_AnalysisServerCOMInterface.SaveSession(m_ReportManager.m_AnalysisServerCOMInterface.m_WorkSpacePath);

                m_pLogger.Log(LogLevel.INFO, "TLra_Statistics.GetMsrsCorrelatedValues has finished.");
                return rett;
            }
            catch (System.Exception E)
            {
                m_pLogger.Log(LogLevel.ERROR, "TLra_Statistics.GetMsrsCorrelatedValues cannot be performed. Error description is " + E.Message);
                throw;
            }
        }
#endif
        public TLra_Statistics(TLraCOM_ReportManager AReportManager)
        {

            m_pLogger = TPCLoggerSingleton.GetInstance(TPCLoggerSingleton.TPCLoggerEntity.entSDK, AnalysisServerCOM_IMP.Units.AnalysisServerCOM_IMP.PCLOGGER_FOLDER_NAME);
            try
            {
                m_pLogger.Log(LogLevel.INFO, "TLra_Statistics.Create has entered.");

                m_ReportManager = AReportManager;

                m_pLogger.Log(LogLevel.INFO, "TLra_Statistics.Create has finished.");
            }
            catch (System.Exception E)
            {
                m_pLogger.Log(LogLevel.ERROR, "TLra_Statistics.Create cannot be performed. Error description is " + E.Message);
                throw;
            }
        }

        public virtual void Dispose()
        {
            if (!Disposed_)
            {
                try
                {
                    m_pLogger.Log(LogLevel.INFO, "TLra_Statistics.Destroy has entered.");
                    m_ReportManager = null;
                    m_pLogger.Log(LogLevel.INFO, "TLra_Statistics.Destroy has finished.");
                }
                catch (System.Exception E)
                {
                    m_pLogger.Log(LogLevel.ERROR, "TLra_Statistics.Destroy cannot be performed. Error description is " + E.Message);
                    throw;
                }

                Disposed_ = true;
            }

        }

        public void Free()
        {
            TObjectHelper.Free(this);
        }

        [return: TAliasType(typeof(TClass))]
        public TClass ClassType()
        {
            return TObjectHelper.ClassType(this);
        }

        [TMethod(4u)]
        public static string ClassName(MetaClass Self)
        {
            return TObjectHelper.ClassName(Self);
        }

        [TMethod(4u)]
        public static bool ClassNameIs(MetaClass Self, [System.Runtime.InteropServices.InAttribute()] string Name)
        {
            return TObjectHelper.ClassNameIs(Self, Name);
        }

        [TMethod(4u)]
        [return: TAliasType(typeof(TClass))]
        public static TClass ClassParent(MetaClass Self)
        {
            return TObjectHelper.ClassParent(Self);
        }

        [TMethod(4u)]
        public static System.Type ClassInfo(MetaClass Self)
        {
            return TObjectHelper.ClassInfo(Self);
        }

        [TMethod(4u)]
        public static bool InheritsFrom(MetaClass Self, TClass AClass)
        {
            return TObjectHelper.InheritsFrom(Self, AClass);
        }

        [TMethod(4u)]
        public static System.Reflection.MemberInfo MethodAddress(MetaClass Self, [System.Runtime.InteropServices.InAttribute()] string AName)
        {
            return TObjectHelper.MethodAddress(Self, AName);
        }

        [TMethod(4u)]
        public static string MethodName(MetaClass Self, System.Reflection.MemberInfo ACode)
        {
            return TObjectHelper.MethodName(Self, ACode);
        }

        public object FieldAddress([System.Runtime.InteropServices.InAttribute()] string AName)
        {
            return TObjectHelper.FieldAddress(this, AName);
        }

        public void Dispatch(ref object Message)
        {
            TObjectHelper.Dispatch(this, ref Message);
        }
    }
}
