/*
 * Keeps a list of report objects built from analysis results and serves it through the
 * ILra_ReportManager COM interface. Each create method asks the shared chart view factory for a
 * chart form, wraps it in a TLraCOM_Report, stamps it with the next value of a running ID counter,
 * appends it to m_Reports and returns it by its list index. DeleteGraph and CreateOneExcel find a
 * report by comparing that ID with each list entry, while CreateAllExcels walks the whole list and
 * writes numbered spreadsheets. Most public operations log entry and exit, and on an exception log
 * the message and rethrow. Dispose frees the factory only when the constructor ran to completion.
 */
namespace AnalysisServerCOM_IMP
{
  using System;
  using Borland.Delphi;
  using Borland.Vcl;
  using Borland.Vcl.Units;
   using System.Runtime.InteropServices;
  
  [Borland.Delphi.TUnitNameAttribute("AnalysisServerCOM_IMP")]
  public partial class TLraCOM_ReportManager : AnalysisServerCOM_TLB.ILra_ReportManager, System.IDisposable
  {
    internal TLra_AnalysisServerCOMInterface m_AnalysisServerCOMInterface;
    /// <summary>
    /// Holds the TLraCOM_Report objects in creation order. GetLra_Report and GetTabViewFromReport
    /// take a position in this list, while DeleteGraph and CreateOneExcel search it by each entry's
    /// m_ID. A delete shifts later entries down one place, so a position is only good until the
    /// next delete.
    /// </summary>
    internal Borland.Vcl.TList m_Reports;
    /// <summary>
    /// Last ID handed out; set to 0 in the constructor and only ever incremented, so the first
    /// report gets 1 and IDs are not reused after deletes. For example, after creating three
    /// reports (1, 2, 3) and deleting 2, the next report gets 4.
    /// </summary>
    internal int m_LastReportID;
    /// <summary>
    /// Builds the chart forms for all three create methods; created in the constructor and freed in
    /// Dispose.
    /// </summary>
    internal global::LraChartViewFactory.TLra_ChartViewFactory m_ChartViewFactory;
    /// <summary>
    /// True only once the constructor has finished; Dispose reads it so it does not free a factory
    /// that was never created.
    /// </summary>
    internal bool m_bIsFullyInited;
    /// <summary>
    /// Obtained before the constructor's try block, so even a failing constructor can log its
    /// error.
    /// </summary>
    internal global::PCLoggerFactory.TPCLoggerSingleton m_pLogger;
    
    /// <summary>
    /// Callers bump the counter first and then read m_LastReportID, so the new report takes the
    /// incremented value.
    /// </summary>
    protected internal void IncreaseLastReportID()
    {
      m_LastReportID++;
    } // TLraCOM_ReportManager.IncreaseLastReportID
    
    /// <summary>
    /// Builds a chart form from the named template and the single result behind ResultObj,
    /// registers it as a new report and returns it. The factory takes an array of results, so the
    /// one result is wrapped in a one-element array.
    /// </summary>
    [return:Borland.Delphi.IInterface()]
    protected internal object CreateLra_Report([In()] AnalysisServerCOM_TLB.ILra_Result ResultObj, [In()] string DefFileName)
    {
      global::LraResult.TLra_Result[] ResultArr;
      
      // Returns nil if the template is emply or there is no data to show
      object Result = null;
      try
      {
        m_pLogger.Log(RCW_PCLogger.LogLevel.lgINFO, "TLraCOM_ReportManager.CreateLra_Report has entered. Def file name is " + DefFileName, "", -1);
        ResultArr = new global::LraResult.TLra_Result[1];
        // Get the TLra_Result instance behind the ILra_Result interface
        ResultArr[0] = ResultObj.GetResultObject();
        global::LraChartForm.TLra_ChartForm ChartView;
        try
        {
          // The as cast turns any returned object that is not a TLra_ChartForm into null, and then
          // no report is created below.
          ChartView = m_ChartViewFactory.CreateChartViewFromTemplate(DefFileName, ResultArr) as global::LraChartForm.TLra_ChartForm;
        }
        catch (Exception E)
        {
          m_pLogger.Log(RCW_PCLogger.LogLevel.lgERROR, "TLraCOM_ReportManager.CreateLra_Report exception: " + E.Message, "", -1);
          // The test compares the class name as a string, so only an exception whose class is
          // named exactly ELra_DataException becomes a null result; any other exception is
          // rethrown and then logged again by the outer handler.
          if (Borland.Delphi.TObjectHelper.ClassNameIs(Borland.Delphi.TObjectHelper.ClassType(E), "ELra_DataException"))
            return Result;
          else
            throw;
        }
        
        // A null chart view leaves Result null, and the caller receives that null as the
        // empty-template or no-data case.
        if (ChartView != null)
        {
          global::AnalysisServerCOM_IMP.TLraCOM_Report ReportObj = new global::AnalysisServerCOM_IMP.TLraCOM_Report();
          ReportObj.SetChart(ChartView);
          IncreaseLastReportID();
          ReportObj.m_ID = m_LastReportID;
          // TList.Add returns the index of the new last entry, and GetLra_Report reads it back at
          // that index, so the caller gets the very object just stored.
          int Index = m_Reports.Add(ReportObj);
          Result= GetLra_Report(Index);
        }
        // if not nil
        m_pLogger.Log(RCW_PCLogger.LogLevel.lgINFO, "TLraCOM_ReportManager.CreateLra_Report has finished.", "", -1);
      }
      // try
      catch (Exception E)
      {
        m_pLogger.Log(RCW_PCLogger.LogLevel.lgERROR, "TLraCOM_ReportManager.CreateLra_Report cannot be performed. Error description is " + E.Message, "", -1);
        throw;
      }
      return Result;
    } // TLraCOM_ReportManager.CreateLra_Report
    
    /// <summary>
    /// Explicit interface member that forwards to the protected method; every interface member
    /// below follows the same pattern.
    /// </summary>
    object AnalysisServerCOM_TLB.ILra_ReportManager.CreateLra_Report(AnalysisServerCOM_TLB.ILra_Result ResultObj, string DefFileName)
    {
      return this.CreateLra_Report(ResultObj, DefFileName);
    }

    // Like CreateLra_Report, from the path of a graph def file (a saved graph) instead of a template name
    [return:Borland.Delphi.IInterface()]
    protected internal object CreateLra_ReportFromDefFile([In()] AnalysisServerCOM_TLB.ILra_Result ResultObj, [In()] string DefFileName)
    {
      // Like CreateLra_Report, but it uses the factory overload that takes a file path and a
      // boolean flag, and it catches the data exception by type, so ELra_DataException and its
      // subclasses give a null result.
      object Result = null;
      try
      {
        m_pLogger.Log(RCW_PCLogger.LogLevel.lgINFO, "TLraCOM_ReportManager.CreateLra_ReportFromDefFile has entered. Def file name is " + DefFileName, "", -1);
        global::LraResult.TLra_Result[] ResultArr = new global::LraResult.TLra_Result[] { ResultObj.GetResultObject() };
        global::LraChartForm.TLra_ChartForm ChartView;
        try
        {
          // The flag is passed as true as it stands. Any exception other than ELra_DataException
          // goes to the outer handler, which logs it and rethrows.
          ChartView = m_ChartViewFactory.CreateChartView(DefFileName, ResultArr, true) as global::LraChartForm.TLra_ChartForm;
        }
        catch (global::LRTypes.ELra_DataException E)
        {
          m_pLogger.Log(RCW_PCLogger.LogLevel.lgERROR, "TLraCOM_ReportManager.CreateLra_ReportFromDefFile exception: " + E.Message, "", -1);
          // This return exits from inside the outer try, so the finished log line is skipped and
          // the outer catch is not entered.
          return Result;
        }
        global::AnalysisServerCOM_IMP.TLraCOM_Report ReportObj = new global::AnalysisServerCOM_IMP.TLraCOM_Report();
        ReportObj.SetChart(ChartView);
        // Same registration steps as in CreateLra_Report: take the next ID, append the report,
        // then return the entry at its new index.
        IncreaseLastReportID();
        ReportObj.m_ID = m_LastReportID;
        Result = GetLra_Report(m_Reports.Add(ReportObj));
        m_pLogger.Log(RCW_PCLogger.LogLevel.lgINFO, "TLraCOM_ReportManager.CreateLra_ReportFromDefFile has finished.", "", -1);
      }
      catch (Exception E)
      {
        m_pLogger.Log(RCW_PCLogger.LogLevel.lgERROR, "TLraCOM_ReportManager.CreateLra_ReportFromDefFile cannot be performed. Error description is " + E.Message, "", -1);
        throw;
      }
      return Result;
    } // TLraCOM_ReportManager.CreateLra_ReportFromDefFile

    object AnalysisServerCOM_TLB.ILra_ReportManager.CreateLra_ReportFromDefFile(AnalysisServerCOM_TLB.ILra_Result ResultObj, string DefFileName)
    {
      return this.CreateLra_ReportFromDefFile(ResultObj, DefFileName);
    }
    
    /// <summary>
    /// Returns the entry at a zero-based position in m_Reports; the as cast gives null for an entry
    /// that is not a TLraCOM_Report. An index outside 0..Count-1 is handled by TList itself.
    /// </summary>
    [return:Borland.Delphi.IInterface()]
    protected internal object GetLra_Report(int index)
    {
      object Result;
      Result = m_Reports[index] as global::AnalysisServerCOM_IMP.TLraCOM_Report;
      return Result;
    } // TLraCOM_ReportManager.GetLra_Report
    
    object AnalysisServerCOM_TLB.ILra_ReportManager.GetLra_Report(int index)
    {
      return this.GetLra_Report(index);
    }
    
    /// <summary>
    /// Counts every entry currently in the list, so deletes lower it while IDs keep rising.
    /// </summary>
    protected internal int GetLra_ReportCount()
    {
      int Result;
      Result = m_Reports.Count;
      return Result;
    } // TLraCOM_ReportManager.GetLra_ReportCount
    
    int AnalysisServerCOM_TLB.ILra_ReportManager.GetLra_ReportCount()
    {
      return this.GetLra_ReportCount();
    }

    /// <summary>
    /// The return value is marked as an HRESULT, and 0 is S_OK, so callers are told it succeeded
    /// even though the arguments are not read or stored.
    /// </summary>
    [return:Borland.Vcl.HRESULT()]
    protected internal int SetGlobalFilter(int StratTime, int EndTime, [In()] string TransactionsList)
    {
      int Result = 0;
      // Empty as Analysis isn't running
      return Result;
    } // TLraCOM_ReportManager.SetGlobalFilter
    
    int AnalysisServerCOM_TLB.ILra_ReportManager.SetGlobalFilter(int StratTime, int EndTime, string TransactionsList)
    {
      return this.SetGlobalFilter(StratTime, EndTime, TransactionsList);
    }
    
    /// <summary>
    /// Merges the charts of two existing reports into one new chart of the type chosen by MergeType
    /// and registers it as a new report. Each report must give a TLra_ChartView; if a cast yields
    /// null, the GetDocument call throws, and the outer handler logs and rethrows.
    /// </summary>
    [return:Borland.Delphi.IInterface()]
    protected internal object CreateMergedGraph([In()] string Name, int MergeType, [In()] AnalysisServerCOM_TLB.ILra_Report ReportObj1, [In()] AnalysisServerCOM_TLB.ILra_Report ReportObj2)
    {
      global::LraChart.TLra_Chart[] ChartArr;
      
      object Result = null;
      try
      {
        m_pLogger.Log(RCW_PCLogger.LogLevel.lgINFO, "TLraCOM_ReportManager.CreateMergedGraph has entered. Name is " + Name + ", and merge type is " + Borland.Vcl.Units.SysUtils.IntToStr(MergeType), "", -1);
        global::LRView.TLra_ChartView TabView1;
        global::LRView.TLra_ChartView TabView2;
        global::LRTypes.TLra_ChartType ChartType;
        
        ChartArr = new global::LraChart.TLra_Chart[2];
        TabView1 = (ReportObj1.GetReportObject() as global::LRView.TLra_ChartView);
        TabView2 = (ReportObj2.GetReportObject() as global::LRView.TLra_ChartView);
        ChartArr[0] = (TabView1.GetDocument() as global::LraChart.TLra_Chart);
        ChartArr[1] = (TabView2.GetDocument() as global::LraChart.TLra_Chart);
        // Get the chart types
        switch (MergeType)
        {
          // Mapping: 1 gives ctCurrRTM and 2 gives ctCurrTPS, while 3 and any other value, for
          // example 0 or 7, give ctRTM_SLA.
          case 1:
            ChartType = global::LRTypes.TLra_ChartType.ctCurrRTM;
            break;
          case 2:
            ChartType = global::LRTypes.TLra_ChartType.ctCurrTPS;
            break;
          case 3:
            ChartType = global::LRTypes.TLra_ChartType.ctRTM_SLA;
            break;
          default:
            ChartType = global::LRTypes.TLra_ChartType.ctRTM_SLA;
            break;
        } // switch
        // Try to create the form
        // CurrRTM,CurrTPS or SLA Graphic display
        global::LraChartForm.TLra_ChartForm chartView = m_ChartViewFactory.CreateChartView(ChartType, ChartArr, Name) as global::LraChartForm.TLra_ChartForm;
        // Create the ILra_Report object
        global::AnalysisServerCOM_IMP.TLraCOM_Report ReportObj = new global::AnalysisServerCOM_IMP.TLraCOM_Report();
        ReportObj.SetChart(chartView);
        // The new report gets the next ID and is appended at the end, as in the other create
        // methods.
        IncreaseLastReportID();
        ReportObj.m_ID = m_LastReportID;
        int Index = m_Reports.Add(ReportObj);
        Result= GetLra_Report(Index);
        m_pLogger.Log(RCW_PCLogger.LogLevel.lgINFO, "TLraCOM_ReportManager.CreateMergedGraph has finished.", "", -1);
      }
      // try
      catch (Exception E)
      {
        m_pLogger.Log(RCW_PCLogger.LogLevel.lgERROR, "TLraCOM_ReportManager.CreateMergedGraph cannot be performed. Error description is " + E.Message, "", -1);
        throw ;
      }
      return Result;
    } // TLraCOM_ReportManager.CreateMergedGraph
    
    object AnalysisServerCOM_TLB.ILra_ReportManager.CreateMergedGraph(string Name, int MergeType, AnalysisServerCOM_TLB.ILra_Report ReportObj1, AnalysisServerCOM_TLB.ILra_Report ReportObj2)
    {
      return this.CreateMergedGraph(Name, MergeType, ReportObj1, ReportObj2);
    }
    
    /// <summary>
    /// Removes the report whose m_ID equals the ID that ReportObject reports. It returns an empty
    /// string on success and the REPORT_NOT_FOUND text when nothing matches, so a miss comes back
    /// as text and not as an exception.
    /// </summary>
    protected internal string DeleteGraph([In()] AnalysisServerCOM_TLB.ILra_Report ReportObject)
    {
      string Result;
      bool Found;
      int Index;
      
      try
      {
        m_pLogger.Log(RCW_PCLogger.LogLevel.lgINFO, "TLraCOM_ReportManager.DeleteGraph has entered.", "", -1);
        int CurID = ReportObject.GetReportID();
        // Search for the Report Object and remove it from the list
        Found = false;
        Index = 0;
        // A linear search that stops at the first match. With stored IDs [1, 3, 4] and CurID 3,
        // the loop ends with Index 1; with CurID 2 it ends with Index 3 and Found false.
        while ((!Found) && (Index < m_Reports.Count))
        {
          if ((m_Reports[Index] as global::AnalysisServerCOM_IMP.TLraCOM_Report).m_ID == CurID)
            Found = true;
          else
            Index++;
        } // while
        if (Found == true)
        {
          // Only the list entry is removed; no Free is called on the report here. Later entries
          // move down one position.
          m_Reports.Delete(Index);
          Result = "";
        }
        else
          Result = global::COMstrings.Units.COMstrings.REPORT_NOT_FOUND;
        m_pLogger.Log(RCW_PCLogger.LogLevel.lgINFO, "TLraCOM_ReportManager.DeleteGraph has finished. It returns " + Result, "", -1);
      }
      // try
      catch (Exception E)
      {
        m_pLogger.Log(RCW_PCLogger.LogLevel.lgERROR, "TLraCOM_ReportManager.DeleteGraph cannot be performed. Error description is " + E.Message, "", -1);
        throw;
      }
      return Result;
    } // TLraCOM_ReportManager.DeleteGraph
    
    string AnalysisServerCOM_TLB.ILra_ReportManager.DeleteGraph(AnalysisServerCOM_TLB.ILra_Report ReportObject)
    {
      return this.DeleteGraph(ReportObject);
    }
    
    /// <summary>
    /// Returns 0 (S_OK) and a neutral filter without doing any work.
    /// </summary>
    [return:Borland.Vcl.HRESULT()]
    protected internal int GetGlobalFilter(out int StartTime, out int EndTime, out System.String ShownTransactionList)
    {
      int Result = 0;
      // C# requires out parameters to be assigned before returning, so both times get 0 and the
      // list gets null.
      StartTime = 0;
      EndTime = 0;
      ShownTransactionList = null;
      // Empty as Analysis isn't running
      return Result;
    } // TLraCOM_ReportManager.GetGlobalFilter
    
    int AnalysisServerCOM_TLB.ILra_ReportManager.GetGlobalFilter(out int StartTime, out int EndTime, out string ShownTransactionList)
    {
      return this.GetGlobalFilter(out StartTime, out EndTime, out ShownTransactionList);
    }
    
    /// <summary>
    /// Returns 0 (S_OK) with a null TransactionsList; ResultObj is not read.
    /// </summary>
    [return:Borland.Vcl.HRESULT()]
    protected internal int GetTransactionsList(
      out System.String TransactionsList, 
      [In()] AnalysisServerCOM_TLB.ILra_Result ResultObj)
    {
      int Result = 0;
      TransactionsList = null;
      // Empty as Analysis isn't running
      return Result;
    } // TLraCOM_ReportManager.GetTransactionsList
    
    int AnalysisServerCOM_TLB.ILra_ReportManager.GetTransactionsList(out string TransactionsList, AnalysisServerCOM_TLB.ILra_Result ResultObj)
    {
      return this.GetTransactionsList(out TransactionsList, ResultObj);
    }
    
    /// <summary>
    /// Writes one registered report to DirectoryPath as FileName plus .xls and creates the folder
    /// if needed. It returns an empty string on success, or the COMstrings text for an empty path,
    /// an empty file name or an unknown report; other exceptions are logged and rethrown.
    /// </summary>
    protected internal string CreateOneExcel([In()] string DirectoryPath, [In()] string FileName, [In()] AnalysisServerCOM_TLB.ILra_Report ReportObject)
    {
      string Result;
      
      bool Found;
      int Index;
      int ReportID;
      global::LraReportGen.TLra_ReportGen ReportGen;
      string Path;
      string XlsFileName;
      
      Result = "";
      try
      {
        m_pLogger.Log(RCW_PCLogger.LogLevel.lgINFO, "TLraCOM_ReportManager.CreateOneExcel has entered. Path is " + DirectoryPath + ", and file name is " + FileName, "", -1);
        Path = DirectoryPath;
        // The empty check has to come before the trailing-character test below, because that test
        // indexes the last character and would fail on an empty path.
        if (Borland.Vcl.Units.SysUtils.CompareStr(Path, "") == 0)
        {
          Result = global::COMstrings.Units.COMstrings.SAVING_PATH_NULL;
          m_pLogger.Log(RCW_PCLogger.LogLevel.lgERROR, "TLraCOM_ReportManager.CreateOneExcel is exiting. (PathDir = '). It returns SAVING_PATH_NULL.", "", -1);
          return Result;
        } // if
        // Remove the trailing backslash
        if (Path[Path.Length - 1] == '\\')
          Path = Path.Substring(0, Path.Length - 1);
        XlsFileName = FileName;
        if (Borland.Vcl.Units.SysUtils.CompareStr(XlsFileName, "") == 0)
        {
          Result = global::COMstrings.Units.COMstrings.NO_XLS_FILE_NAME;
          m_pLogger.Log(RCW_PCLogger.LogLevel.lgERROR, "TLraCOM_ReportManager.CreateOneExcel is exiting. (XlsFileName = '). It returns NO_XLS_FILE_NAME.", "", -1);
          return Result;
        } // if
        // Only one trailing backslash is removed above, so 'C:\Out\' becomes 'C:\Out' and a
        // FileName of 'Run1' is written to 'C:\Out\Run1.xls' with a single separator.
        if (!Borland.Vcl.Units.FileCtrl.DirectoryExists(Path))
          Borland.Delphi.Units.System.MkDir(Path);
        // Freed in the finally block, which also runs on the early return for a report that is not
        // found.
        ReportGen = new global::LraReportGen.TLra_ReportGen();
        try
        {
          // Search for the Report Object
          ReportID = ReportObject.GetReportID();
          Found = false;
          Index = 0;
          // The same first-match ID search as in DeleteGraph; Index points at the matching entry
          // when Found is true.
          while ((!Found) && (Index < m_Reports.Count))
          {
            if ((m_Reports[Index] as global::AnalysisServerCOM_IMP.TLraCOM_Report).m_ID == ReportID)
              Found = true;
            else
              Index++;
          } // while
          if (Found == true)
          {
            global::LRView.TLra_TabView tabView = (m_Reports[Index] as global::AnalysisServerCOM_IMP.TLraCOM_Report).GetTabView();
            // Only this one object is added to the generator, so GetReportGenObj(0) returns the
            // object just built for this tab view.
            ReportGen.AddReportGenObj(new global::LraReportGen.TLra_ReportGenObj(tabView));
            global::LraReportGen.TLra_ReportGenObj reportGenObj = ReportGen.GetReportGenObj(0);
            // A chart of type ctCurrRTM writes no file, but the method still returns an empty
            // string. A tab view without a chart document is always written.
            if (tabView.HasChartDocument())
            {
              if (tabView.GetChartDocument().GetChartType() != global::LRTypes.TLra_ChartType.ctCurrRTM)
              {
                // Save the excel
                reportGenObj.CreateSpreadSheet(Path + @"\" + XlsFileName + ".xls");
              } //if
            }
            else
              // TabView w/o ChartDociument
              reportGenObj.CreateSpreadSheet(Path + @"\" + XlsFileName + ".xls");
          }
          else
          {
            Result = global::COMstrings.Units.COMstrings.REPORT_NOT_FOUND;
            m_pLogger.Log(RCW_PCLogger.LogLevel.lgERROR, "TLraCOM_ReportManager.CreateOneExcel is exiting. (the report is not in the list). It returns " + Result, "", -1);
            return Result;
          } // if Found
        }
        finally
        {
          ReportGen.Free();
        } // try
        m_pLogger.Log(RCW_PCLogger.LogLevel.lgINFO, "TLraCOM_ReportManager.CreateOneExcel has finished. It returns " + Result, "", -1);
      }
      // try
      catch (Exception E)
      {
        m_pLogger.Log(RCW_PCLogger.LogLevel.lgERROR, "TLraCOM_ReportManager.CreateOneExcel cannot be performed. Error description is " + E.Message, "", -1);
        throw;
      }
      return Result;
    } // TLraCOM_ReportManager.CreateOneExcel
    
    string AnalysisServerCOM_TLB.ILra_ReportManager.CreateOneExcel(string DirectoryPath, string FileName, AnalysisServerCOM_TLB.ILra_Report ReportObject)
    {
      return this.CreateOneExcel(DirectoryPath, FileName, ReportObject);
    }
    
    /// <summary>
    /// Writes each report whose tab view has a chart document of a type other than ctCurrRTM to
    /// DirectoryPath as Report1.xls, Report2.xls and so on. It returns an empty string on success,
    /// or the COMstrings text for an empty path or an empty report list.
    /// </summary>
    protected internal string CreateAllExcels([In()] string DirectoryPath)
    {
      int i;
      global::LraReportGen.TLra_ReportGenObj ReportGenObj;
      global::LraReportGen.TLra_ReportGen ReportGen;
      string Result;
      string Path;
      int XlsFileIndex;
      global::LraChart.TLra_Chart Chart;
      
      Result = "";
      try
      {
        m_pLogger.Log(RCW_PCLogger.LogLevel.lgINFO, "TLraCOM_ReportManager.CreateAllExcels has entered. DirectoryPath is " + DirectoryPath, "", -1);
        Path = DirectoryPath;
        if (Borland.Vcl.Units.SysUtils.CompareStr(Path, "") == 0)
        {
          Result = global::COMstrings.Units.COMstrings.SAVING_PATH_NULL;
          m_pLogger.Log(RCW_PCLogger.LogLevel.lgERROR, "TLraCOM_ReportManager.CreateAllExcels is exiting. (PathDir = '). It returns SAVING_PATH_NULL.", "", -1);
          return Result;
        } // if
        // Remove the trailing backslash
        if (Path[Path.Length - 1] == '\\')
          Path = Path.Substring(0, Path.Length - 1);
        // The empty list is caught before the directory is created, so no folder is made when
        // there is nothing to write.
        if (m_Reports.Count == 0)
        {
          Result = global::COMstrings.Units.COMstrings.REPORT_LIST_EMPTY;
          m_pLogger.Log(RCW_PCLogger.LogLevel.lgERROR, "TLraCOM_ReportManager.CreateAllExcels is exiting. (m_Reports.Count=0). It returns REPORT_LIST_EMPTY.", "", -1);
          return Result;
        } // if
        if (!Borland.Vcl.Units.FileCtrl.DirectoryExists(Path))
          Borland.Delphi.Units.System.MkDir(Path);
        ReportGen = new global::LraReportGen.TLra_ReportGen();
        try
        {
          // Adds one generator object per report in list order, so generator index i matches
          // report index i in the second loop.
          for (i = 0; i <= m_Reports.Count - 1; i++)
            ReportGen.AddReportGenObj(new global::LraReportGen.TLra_ReportGenObj((m_Reports[i] as global::AnalysisServerCOM_IMP.TLraCOM_Report).m_TabView));
          // for
          XlsFileIndex = 1;
          // XlsFileIndex only grows when a file is written, so the numbers have no gaps. For
          // reports of type ctCurrTPS, ctCurrRTM and ctRTM_SLA, the files are Report1.xls and
          // Report2.xls.
          for (i = 0; i <= m_Reports.Count - 1; i++)
          {
            ReportGenObj = ReportGen.GetReportGenObj(i);
            Chart = ReportGenObj.TabView.GetChartDocument();
            // Unlike CreateOneExcel, this loop skips a tab view that has no chart document, and it
            // writes no file for it.
            if (Chart != null && Chart.GetChartType() != global::LRTypes.TLra_ChartType.ctCurrRTM)
            {
              ReportGenObj.CreateSpreadSheet(Path + @"\Report" + Borland.Vcl.Units.SysUtils.IntToStr(XlsFileIndex) + ".xls");
              XlsFileIndex++;
            } //if
          } // for
        }
        finally
        {
          ReportGen.Free();
        } // try
        m_pLogger.Log(RCW_PCLogger.LogLevel.lgINFO, "TLraCOM_ReportManager.CreateAllExcels has finished. It returns " + Result, "", -1);
      }
      // try
      catch (Exception E)
      {
        m_pLogger.Log(RCW_PCLogger.LogLevel.lgERROR, "TLraCOM_ReportManager.CreateAllExcels cannot be performed. Error description is " + E.Message, "", -1);
        throw;
      }
      return Result;
    } // TLraCOM_ReportManager.CreateAllExcels
    
    string AnalysisServerCOM_TLB.ILra_ReportManager.CreateAllExcels(string DirectoryPath)
    {
      return this.CreateAllExcels(DirectoryPath);
    }
    
    /// <summary>
    /// Each call returns a new TLra_Statistics object, built with this manager as its argument.
    /// </summary>
    [return:Borland.Delphi.IInterface()]
    protected internal object CreateStatistics()
    {
      object Result;
      Result =new global::AnalysisServerCOM_IMP.TLra_Statistics(this)
;
      return Result;
    } // TLraCOM_ReportManager.CreateStatistics
    
    object AnalysisServerCOM_TLB.ILra_ReportManager.CreateStatistics()
    {
      return this.CreateStatistics();
    }
    
    /// <summary>
    /// Gives read-only access to the shared factory; the manager itself frees it in Dispose.
    /// </summary>
    [System.ComponentModel.Browsable(false)]
    public global::LraChartViewFactory.TLra_ChartViewFactory ChartViewFactory
    {
      get
      {
        global::LraChartViewFactory.TLra_ChartViewFactory Result;
        Result = m_ChartViewFactory;
        return Result;
      } // get
    } // TLraCOM_ReportManager.get_ChartViewFactory

    /// <summary>
    /// Returns the tab view of the report at a zero-based list position.
    /// </summary>
    public global::LRView.TLra_TabView GetTabViewFromReport(int index)
    {
      global::LRView.TLra_TabView Result = null;
      
      try
      {
        m_pLogger.Log(RCW_PCLogger.LogLevel.lgINFO, "TLraCOM_ReportManager.GetTabViewFromReport has entered. Index is " + Borland.Vcl.Units.SysUtils.IntToStr(index), "", -1);
        // For an index past the end, null is returned and nothing is thrown; for example, index 3
        // with three reports gives null.
        if (index > m_Reports.Count - 1)
        {
          // Can be returened as null
          Result = null;
        } // if
        else
        {
          global::AnalysisServerCOM_IMP.TLraCOM_Report ReportObj;
          ReportObj = (m_Reports[index] as global::AnalysisServerCOM_IMP.TLraCOM_Report);
          
          Result = ReportObj.GetTabView();
        } // if
        m_pLogger.Log(RCW_PCLogger.LogLevel.lgINFO, "TLraCOM_ReportManager.GetTabViewFromReport has finished.", "", -1);
      } // try
      catch (Exception E)
      {
        m_pLogger.Log(RCW_PCLogger.LogLevel.lgERROR, "TLraCOM_ReportManager.GetTabViewFromReport cannot be performed. Error description is " + E.Message, "", -1);
        throw;
      }
      return Result;
    } // TLraCOM_ReportManager.GetTabViewFromReport
    
    public TLraCOM_ReportManager() : base()
    {
      // This flag is used in the destructor, in case the constructor exits with exeption, so the
      // instances of the controls which were not created, will not be attampted to be freed
      m_pLogger = global::PCLoggerFactory.TPCLoggerSingleton.GetInstance(global::PCLoggerFactory.TPCLoggerSingleton.TPCLoggerEntity.entSDK, global::AnalysisServerCOM_IMP.Units.AnalysisServerCOM_IMP.PCLOGGER_FOLDER_NAME);

      // If the list or the factory constructor throws, the flag stays false, and the error is
      // logged and rethrown.
      try
      {
        m_pLogger.Log(RCW_PCLogger.LogLevel.lgINFO, "TLraCOM_ReportManager.Create has entered.", "", -1);
        m_bIsFullyInited = false;
        m_Reports = new Borland.Vcl.TList();
        // Create the ChartViewFactory
        m_ChartViewFactory = new global::LraChartViewFactory.TLra_ChartViewFactory();
        m_LastReportID = 0;
        
        // Set last, so that any exception in the steps above leaves the flag false.
        m_bIsFullyInited = true;
        m_pLogger.Log(RCW_PCLogger.LogLevel.lgINFO, "TLraCOM_ReportManager.Create has finished.", "", -1);
      }
      catch (Exception E)
      {
          m_pLogger.Log(RCW_PCLogger.LogLevel.lgERROR, "TLraCOM_ReportManager.Create cannot be performed. Error description is " + E.Message, "", -1);
          throw;
      }
    } // TLraCOM_ReportManager.Create
    
    protected internal bool Disposed_;
    /// <summary>
    /// Frees the chart view factory; Disposed_ makes later calls do nothing. The report list and
    /// its entries are not freed here.
    /// </summary>
    public virtual void Dispose()
    {
      if (!Disposed_)
      {
        try
        {
          m_pLogger.Log(RCW_PCLogger.LogLevel.lgINFO, "TLraCOM_ReportManager.Destroy has entered.", "", -1);
          try
          {
            // When the constructor did not finish, this returns before freeing the factory, and
            // Disposed_ is not set.
            if (!m_bIsFullyInited)
            {
              m_pLogger.Log(RCW_PCLogger.LogLevel.lgINFO, "TLraCOM_ReportManager.Destroy is exiting. m_bIsFullyInited = False.", "", -1);
              return;
            } // if
            // ChartViewFactory
            m_ChartViewFactory.Free();
          }
          finally
          {
          } // try
          m_pLogger.Log(RCW_PCLogger.LogLevel.lgINFO, "TLraCOM_ReportManager.Destroy has finished.", "", -1);
        } // try
        catch (Exception E)
        {
            m_pLogger.Log(RCW_PCLogger.LogLevel.lgERROR, "TLraCOM_ReportManager.Destroy cannot be performed. Error description is " + E.Message, "", -1);
            throw;
        }
        Disposed_= true;
      }
    } // TLraCOM_ReportManager.Destroy

    /// <summary>
    /// Passes this instance to TObjectHelper.Free.
    /// </summary>
    public void Free()
    {
      Borland.Delphi.TObjectHelper.Free(this);
    }
    
    [return:TAliasType(typeof(TClass))]
    public TClass ClassType()
    {
      return Borland.Delphi.TObjectHelper.ClassType(this);
    }
    
    /// <summary>
    /// This static helper and the ones below pass the metaclass or instance unchanged to the
    /// matching Borland.Delphi.TObjectHelper method and return its result.
    /// </summary>
    [TMethod(4u)]
    public static System.String ClassName(TLraCOM_ReportManager.MetaClass Self)
    {
      return Borland.Delphi.TObjectHelper.ClassName(Self);
    }
    
    [TMethod(4u)]
    public static bool ClassNameIs(TLraCOM_ReportManager.MetaClass Self, [In()] System.String Name)
    {
      return Borland.Delphi.TObjectHelper.ClassNameIs(Self, Name);
    }
    
    [TMethod(4u)]
    [return:TAliasType(typeof(TClass))]
    public static TClass ClassParent(TLraCOM_ReportManager.MetaClass Self)
    {
      return Borland.Delphi.TObjectHelper.ClassParent(Self);
    }
    
    [TMethod(4u)]
    public static System.Type ClassInfo(TLraCOM_ReportManager.MetaClass Self)
    {
      return Borland.Delphi.TObjectHelper.ClassInfo(Self);
    }
    
    [TMethod(4u)]
    public static bool InheritsFrom(TLraCOM_ReportManager.MetaClass Self, TClass AClass)
    {
      return Borland.Delphi.TObjectHelper.InheritsFrom(Self, AClass);
    }
    
    [TMethod(4u)]
    public static System.Reflection.MemberInfo MethodAddress(TLraCOM_ReportManager.MetaClass Self, [In()] System.String AName)
    {
      return Borland.Delphi.TObjectHelper.MethodAddress(Self, AName);
    }
    
    [TMethod(4u)]
    public static System.String MethodName(TLraCOM_ReportManager.MetaClass Self, System.Reflection.MemberInfo ACode)
    {
      return Borland.Delphi.TObjectHelper.MethodName(Self, ACode);
    }
    
    public object FieldAddress([In()] System.String AName)
    {
      return Borland.Delphi.TObjectHelper.FieldAddress(this, AName);
    }
    
    public void Dispatch(ref object Message)
    {
      Borland.Delphi.TObjectHelper.Dispatch(this, ref Message);
    }
    
    /// <summary>
    /// Runs the static constructor of the AnalysisServerCOM_IMP unit class before this type is
    /// used, so unit-level values, such as the PCLOGGER_FOLDER_NAME read in the instance
    /// constructor, are already initialized.
    /// </summary>
    static TLraCOM_ReportManager()
    {
      System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::AnalysisServerCOM_IMP.Units.AnalysisServerCOM_IMP).TypeHandle);
    }
  }
}
