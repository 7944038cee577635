/*
 * Exposes one chart tab view to COM clients through the ILra_Report interface. Each explicit
 * interface member forwards to a protected internal method of the same name, and that method reads
 * or changes the tab view set by SetChart, its main chart and its chart document. Most methods log
 * entry and exit through the shared logger and return an HRESULT-style int: 0 for S_OK, 0x80004005
 * for E_FAIL. Most also check HasMainChart or HasChartDocument first and usually do nothing when
 * the chart is missing. When series 0 of the main chart is a pie, the "measurements" are its
 * slices; otherwise they are the chart's series. SetChart must run before the other members that
 * use the view, and Dispose frees that view.
 */
using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using Borland.Delphi;
using Borland.Vcl;
using SysUtils = Borland.Vcl.Units.SysUtils;

namespace AnalysisServerCOM_IMP
{
  #region ReSharper warnings
  // ReSharper disable InconsistentNaming
  // ReSharper disable UnusedMember.Global
  #endregion
  [TUnitName(@"AnalysisServerCOM_IMP")]
  public partial class TLraCOM_Report : AnalysisServerCOM_TLB.ILra_Report, IDisposable
  {
    /// <summary>
    /// Logger set in the constructor from a shared singleton instance; every method writes its
    /// entry, exit and error lines here.
    /// </summary>
    internal PCLoggerFactory.TPCLoggerSingleton m_pLogger;
    /// <summary>
    /// The tab view every chart member works on. It is null until SetChart is called, so members
    /// that use it fail if called first. Dispose frees it, so this report owns the view it is
    /// given.
    /// </summary>
    protected internal LRView.TLra_TabView m_TabView;
    /// <summary>
    /// Report identifier, returned by GetReportID and the ID property and written only through the
    /// ID setter.
    /// </summary>
    protected internal int m_ID;
    /// <summary>
    /// Set at the end of a Dispose that completed, so a second call returns at once.
    /// </summary>
    protected internal bool Disposed_;

    /// <summary>
    /// Tests a filter on one dimension against the chart data. The current external filter is
    /// copied aside, the dimension is applied as the new external filter, and the data is
    /// refreshed. If Refresh reports rcgraphvalid, the saved filter is applied again and 1 is
    /// returned; otherwise 0 is returned. Without a chart document it returns 0 and does nothing.
    /// Exceptions are logged and turned into E_FAIL instead of being rethrown.
    /// </summary>
    [return: HRESULT]
    internal int ApplyFilter([In] dimension.TLra_Dimension DimensionObj)
    {
      int result = 0;
      LraChartData.TLra_ChartData ChartDataObj = default;
      filterdata.TLra_FilterData FilterData = default, OldExternalFilterData = default;
      m_pLogger.Log(RCW_PCLogger.LogLevel.Info, "TLraCOM_Report.ApplyFilter has entered.", "", -1);
      if (!(m_TabView.HasChartDocument()))
      {
        m_pLogger.Log(RCW_PCLogger.LogLevel.Info, "TLraCOM_Report.ApplyFilter is exiting. (NOT m_TabView.HasChartDocument).Returns S_OK.", "", -1);
      }
      else
      {
        // Both filter objects are created before the try so the finally always has both to free.
        OldExternalFilterData = new filterdata.TLra_FilterData();
        FilterData = new filterdata.TLra_FilterData();
        try
        {
          ChartDataObj = m_TabView.GetChartDocument().GetChartDataObject().GetDataObject();
          FilterData.AddDimension(DimensionObj, true, false);
          // Snapshot of the filter in force before ApplyExternalFilter replaces it; this is what
          // gets reapplied on a valid result.
          OldExternalFilterData.Assign((MarshalByRefObject)ChartDataObj.GetFilterObject());
          // Graph defaults are reset before each filter change, here and again before the restore.
          ChartDataObj.SetGraphDefaults(true);
          ChartDataObj.ApplyExternalFilter(FilterData);
          // Only this return code counts as success; any other code from Refresh gives a result of
          // 0.
          if (ChartDataObj.Refresh() == LRTypes.TReturnCodes.rcgraphvalid)
          {
            ChartDataObj.SetGraphDefaults(true);
            ChartDataObj.ApplyExternalFilter(OldExternalFilterData);
            ChartDataObj.Refresh();
            result = 1;
          }
          else
          {
            result = 0;
          }

          m_pLogger.Log(RCW_PCLogger.LogLevel.Info, "TLraCOM_Report.ApplyFilter has finished.", "", -1);
        }
        catch (Exception E)
        {
          result = unchecked((int)0x80004005);
          m_pLogger.Log(RCW_PCLogger.LogLevel.Error, "TLraCOM_Report.ApplyFilter cannot be performed, returns E_FAIL. Error description is " + E.Message, "", -1);
        }
        finally
        {
          // Runs on success, failure and exception alike, so both filter objects are released and
          // the tab view is redrawn with whatever filter is left in place.
          FilterData.Free();
          OldExternalFilterData.Free();
          m_TabView.Refresh();
        }
      }

      return result;
    }
    /// <summary>
    /// Returns the same view as GetReportObject, without going through the interface.
    /// </summary>
    protected internal LRView.TLra_TabView GetTabView()
    {
      return m_TabView;
    }

    /// <summary>
    /// Writes the main chart to a JPEG file. For the capture, legend visibility follows
    /// LegendInGraph (non-zero shows it) and is put back afterwards. A zero Width or Height sends
    /// -1 for both, so (800, 0) asks GetImgAsJPEG for (-1, -1). Save errors are logged and give
    /// E_FAIL. Errors outside the save, such as while building the image, are logged and rethrown.
    /// </summary>
    [return: HRESULT]
    protected internal int GetGraphAsJPEG([In] string FileName, int Width, int Height, int LegendInGraph)
    {
      try
      {
        m_pLogger.Log(RCW_PCLogger.LogLevel.Info, "TLraCOM_Report.GetGraphAsJPEG has entered. File name is " + FileName, "", -1);
        int result = 0;
        bool VisibilityTmp = false;
        if (m_TabView.HasMainChart())
        {
          // The current visibility is kept so the legend can be restored once the image is saved.
          VisibilityTmp = m_TabView.GetMainChart().Legend.Visible;
          m_TabView.GetMainChart().Legend.Visible = LegendInGraph != 0;
        }

        JPEGWorkarounds.TTypedImage BitmapImage;
        if (Width != 0 && Height != 0)
        {
          BitmapImage = m_TabView.GetImgAsJPEG(Width, Height);
        }
        else
        {
          BitmapImage = m_TabView.GetImgAsJPEG(-1, -1);
        }

        try
        {
          // AnsiStrPos gives a non-empty string when ".jpeg" occurs anywhere in the name. So "out"
          // is saved as "out.jpeg", while "a.jpeg.bak" is saved under the name as given.
          if (!string.IsNullOrEmpty(Workarounds.Units.Workarounds.AnsiStrPos(FileName, ".jpeg")))
          {
            BitmapImage.SaveToFile(FileName, System.Drawing.Imaging.ImageFormat.Jpeg);
          }
          else
          {
            BitmapImage.SaveToFile(FileName + ".jpeg", System.Drawing.Imaging.ImageFormat.Jpeg);
          }

          result = 0;
        }
        catch (Exception)
        {
          m_pLogger.Log(RCW_PCLogger.LogLevel.Error, "TLraCOM_Report.GetGraphAsJPEG result is E_FAIL.", "", -1);
          result = unchecked((int)0x80004005);
        }

        // Reached after both a successful and a failed save, so the image is freed and the legend
        // restored in either case.
        BitmapImage.Free();
        if (m_TabView.HasMainChart())
        {
          m_TabView.GetMainChart().Legend.Visible = VisibilityTmp;
        }

        m_pLogger.Log(RCW_PCLogger.LogLevel.Info, "TLraCOM_Report.GetGraphAsJPEG has finished.", "", -1);
        return result;
      }
      catch (Exception E)
      {
        m_pLogger.Log(RCW_PCLogger.LogLevel.Error, "TLraCOM_Report.GetGraphAsJPEG cannot be performed. Error description is " + E.Message, "", -1);
        throw;
      }
    }
    /// <summary>
    /// Interface entry point. Like every explicit ILra_Report member below, it only forwards to the
    /// protected internal method, so COM calls and code in the assembly share one implementation.
    /// </summary>
    int AnalysisServerCOM_TLB.ILra_Report.GetGraphAsJPEG(string FileName, int Width, int Height, int LegendInGraph)
    {
      return GetGraphAsJPEG(FileName, Width, Height, LegendInGraph);
    }

    /// <summary>
    /// Reads the tab title, while SetGraphTitle writes the chart document's and the main chart's
    /// titles.
    /// </summary>
    protected internal string GetGraphTitle()
    {
      return m_TabView.GetTabTitle();
    }
    string AnalysisServerCOM_TLB.ILra_Report.GetGraphTitle()
    {
      return GetGraphTitle();
    }
    /// <summary>
    /// Returns a measurement's colour as the chart's colour value cast to int. For a pie, index
    /// picks a slice colour of series 0; otherwise index picks a series and its SeriesColor is
    /// returned. Without a main chart it returns 0. Any exception is logged and rethrown.
    /// </summary>
    protected internal int GetMeasurementColor(int index)
    {
      try
      {
        m_pLogger.Log(RCW_PCLogger.LogLevel.Info, "TLraCOM_Report.GetMeasurementColor has entered. Index is " + SysUtils.IntToStr(index), "", -1);
        if (!(m_TabView.HasMainChart()))
        {
          int Result1 = 0;
          m_pLogger.Log(RCW_PCLogger.LogLevel.Info, "TLraCOM_Report.GetMeasurementColor is exiting. (NOT m_TabView.HasMainChart). It returns " + SysUtils.IntToStr(Result1), "", -1);
          return Result1;
        }

        Chart.TChart MainChart = m_TabView.GetMainChart();
        int Result;
        // The same series-0 pie test picks the branch in every measurement method of this class,
        // so an index means a slice for pies and a series otherwise in all of them.
        if (!(MainChart.get_Series(0) is Series.TPieSeries))
        {
          Result = (int)MainChart.get_Series(index).SeriesColor;
        }
        else
        {
          Result = (int)MainChart.get_Series(0).get_ValueColor(index);
        }

        m_pLogger.Log(RCW_PCLogger.LogLevel.Info, "TLraCOM_Report.GetMeasurementColor has finished. It returns " + SysUtils.IntToStr(Result), "", -1);
        return Result;
      }
      catch (Exception E)
      {
        m_pLogger.Log(RCW_PCLogger.LogLevel.Error, "TLraCOM_Report.GetMeasurementColor cannot be performed. Error description is " + E.Message, "", -1);
        throw;
      }
    }
    int AnalysisServerCOM_TLB.ILra_Report.GetMeasurementColor(int index)
    {
      return GetMeasurementColor(index);
    }
    /// <summary>
    /// Counts what the index of the other measurement methods ranges over: the number of series,
    /// or, for a pie, the number of Y values in series 0. Indexes run from 0 to this count minus 1,
    /// and with no main chart the count is 0.
    /// </summary>
    protected internal int GetMeasurementCount()
    {
      try
      {
        m_pLogger.Log(RCW_PCLogger.LogLevel.Info, "TLraCOM_Report.GetMeasurementCount has entered.", "", -1);
        if (!(m_TabView.HasMainChart()))
        {
          int Result1 = 0;
          m_pLogger.Log(RCW_PCLogger.LogLevel.Info, "TLraCOM_Report.GetMeasurementCount is exiting. (NOT m_TabView.HasMainChart). It returns " + SysUtils.IntToStr(Result1), "", -1);
          return Result1;
        }

        Chart.TChart MainChart = m_TabView.GetMainChart();
        int Result;
        if (!(MainChart.get_Series(0) is Series.TPieSeries))
        {
          Result = MainChart.SeriesCount();
        }
        else
        {
          Result = MainChart.get_Series(0).YValues.Count;
        }

        m_pLogger.Log(RCW_PCLogger.LogLevel.Info, "TLraCOM_Report.GetMeasurementCount has finished. It returns " + SysUtils.IntToStr(Result), "", -1);
        return Result;
      }
      catch (Exception E)
      {
        m_pLogger.Log(RCW_PCLogger.LogLevel.Error, "TLraCOM_Report.GetMeasurementCount cannot be performed. Error description is " + E.Message, "", -1);
        throw;
      }
    }
    int AnalysisServerCOM_TLB.ILra_Report.GetMeasurementCount()
    {
      return GetMeasurementCount();
    }
    /// <summary>
    /// Name of a measurement: a series Title, or, for a pie, the X label of slice index. Unlike the
    /// other measurement getters, the missing-chart case is logged at error level and returns an
    /// empty string.
    /// </summary>
    protected internal string GetMeasurementName(int index)
    {
      try
      {
        m_pLogger.Log(RCW_PCLogger.LogLevel.Info, "TLraCOM_Report.GetMeasurementName has entered. Index is " + SysUtils.IntToStr(index), "", -1);
        if (!(m_TabView.HasMainChart()))
        {
          string Result1 = "";
          m_pLogger.Log(RCW_PCLogger.LogLevel.Error, "TLraCOM_Report.GetMeasurementName is exiting. (NOT m_TabView.HasMainChart). It returns empty string.", "", -1);
          return Result1;
        }

        Chart.TChart MainChart = m_TabView.GetMainChart();
        string Result;
        if (!(MainChart.get_Series(0) is Series.TPieSeries))
        {
          Result = MainChart.get_Series(index).Title;
        }
        else
        {
          Result = MainChart.get_Series(0).get_XLabel(index);
        }

        m_pLogger.Log(RCW_PCLogger.LogLevel.Info, "TLraCOM_Report.GetMeasurementName has finished. It returns " + Result, "", -1);
        return Result;
      }
      catch (Exception E)
      {
        m_pLogger.Log(RCW_PCLogger.LogLevel.Error, "TLraCOM_Report.GetMeasurementName cannot be performed. Error description is " + E.Message, "", -1);
        throw;
      }
    }
    string AnalysisServerCOM_TLB.ILra_Report.GetMeasurementName(int index)
    {
      return GetMeasurementName(index);
    }
    /// <summary>
    /// Returns 1 when the series is Active and 0 when it is not. Pie slices are always reported as
    /// 1, and ShowMeasurement refuses to change them.
    /// </summary>
    protected internal int IsMeasurementShown(int index)
    {
      try
      {
        m_pLogger.Log(RCW_PCLogger.LogLevel.Info, "TLraCOM_Report.IsMeasurementShown has entered. Index is " + SysUtils.IntToStr(index), "", -1);
        if (!(m_TabView.HasMainChart()))
        {
          int Result1 = 0;
          m_pLogger.Log(RCW_PCLogger.LogLevel.Info, "TLraCOM_Report.IsMeasurementShown is exiting. (NOT m_TabView.HasMainChart). It returns " + SysUtils.IntToStr(Result1), "", -1);
          return Result1;
        }

        Chart.TChart MainChart = m_TabView.GetMainChart();
        int Result;
        if (!(MainChart.get_Series(0) is Series.TPieSeries))
        {
          Result = MainChart.get_Series(index).Active ? 1 : 0;
        }
        else
        {
          Result = 1;
        }

        m_pLogger.Log(RCW_PCLogger.LogLevel.Info, "TLraCOM_Report.IsMeasurementShown has finished. It returns " + SysUtils.IntToStr(Result), "", -1);
        return Result;
      }
      catch (Exception E)
      {
        m_pLogger.Log(RCW_PCLogger.LogLevel.Error, "TLraCOM_Report.IsMeasurementShown cannot be performed. Error description is " + E.Message, "", -1);
        throw;
      }
    }
    int AnalysisServerCOM_TLB.ILra_Report.IsMeasurementShown(int index)
    {
      return IsMeasurementShown(index);
    }

    /// <summary>
    /// Shows (ShowIt non-zero) or hides one series by setting its Active flag, and returns S_OK. A
    /// pie chart or a missing main chart gives E_FAIL, the same cases in which CanHideMeasurements
    /// returns 0. Other exceptions are logged and rethrown.
    /// </summary>
    [return: HRESULT]
    protected internal int ShowMeasurement(int index, int ShowIt)
    {
      try
      {
        m_pLogger.Log(RCW_PCLogger.LogLevel.Info, "TLraCOM_Report.ShowMeasurement has entered. Index is " + SysUtils.IntToStr(index) + ", show param is " + SysUtils.IntToStr(ShowIt), "", -1);
        if (!(m_TabView.HasMainChart()))
        {
          int Result1 = unchecked((int)0x80004005);
          m_pLogger.Log(RCW_PCLogger.LogLevel.Error, "TLraCOM_Report.ShowMeasurement is exiting. (NOT m_TabView.HasMainChart). Returns E_FAIL.", "", -1);
          return Result1;
        }

        Chart.TChart MainChart = m_TabView.GetMainChart();
        int Result;
        if (!(MainChart.get_Series(0) is Series.TPieSeries))
        {
          MainChart.get_Series(index).Active = ShowIt != 0;
          Result = 0;
        }
        else
        {
          m_pLogger.Log(RCW_PCLogger.LogLevel.Error, "TLraCOM_Report.ShowMeasurement TPieSeries(Series[0]) so result is E_FAIL.", "", -1);
          Result = unchecked((int)0x80004005);
        }

        m_pLogger.Log(RCW_PCLogger.LogLevel.Info, "TLraCOM_Report.ShowMeasurement has finished.", "", -1);
        return Result;
      }
      catch (Exception E)
      {
        m_pLogger.Log(RCW_PCLogger.LogLevel.Error, "TLraCOM_Report.ShowMeasurement cannot be performed. Error description is " + E.Message, "", -1);
        throw;
      }
    }
    int AnalysisServerCOM_TLB.ILra_Report.ShowMeasurement(int index, int ShowIt)
    {
      return ShowMeasurement(index, ShowIt);
    }
    /// <summary>
    /// Returns 1 when ShowMeasurement can act, that is, when a main chart exists and its first
    /// series is not a pie; otherwise returns 0.
    /// </summary>
    protected internal int CanHideMeasurements()
    {
      try
      {
        m_pLogger.Log(RCW_PCLogger.LogLevel.Info, "TLraCOM_Report.CanHideMeasurements has entered.", "", -1);
        int Result = 0;
        if (!(m_TabView.HasMainChart()))
        {
          m_pLogger.Log(RCW_PCLogger.LogLevel.Info, "TLraCOM_Report.CanHideMeasurements is exiting. (NOT m_TabView.HasMainChart). It returns " + SysUtils.IntToStr(Result), "", -1);
          return Result;
        }

        if (!(m_TabView.GetMainChart().get_Series(0) is Series.TPieSeries))
        {
          Result = 1;
        }
        else
        {
          Result = 0;
        }

        m_pLogger.Log(RCW_PCLogger.LogLevel.Info, "TLraCOM_Report.CanHideMeasurements has finished. It returns " + SysUtils.IntToStr(Result), "", -1);
        return Result;
      }
      catch (Exception E)
      {
        m_pLogger.Log(RCW_PCLogger.LogLevel.Error, "TLraCOM_Report.CanHideMeasurements cannot be performed. Error description is " + E.Message, "", -1);
        throw;
      }
    }
    int AnalysisServerCOM_TLB.ILra_Report.CanHideMeasurements()
    {
      return CanHideMeasurements();
    }

    [return: HRESULT]
    protected internal int GetGraphAsGif([In] string FileName, int Width, int Height, int LegendInGraph)
    {
      int result = unchecked((int)0x80004005);
      return result;
    }
    int AnalysisServerCOM_TLB.ILra_Report.GetGraphAsGif(string FileName, int Width, int Height, int LegendInGraph)
    {
      return GetGraphAsGif(FileName, Width, Height, LegendInGraph);
    }
    [return: HRESULT]
    protected internal int GetAsData([In] string FilePath)
    {
      int result = default;
      return result;
    }
    int AnalysisServerCOM_TLB.ILra_Report.GetAsData(string FilePath)
    {
      return GetAsData(FilePath);
    }
    protected internal string GetDescription()
    {
      return m_TabView.GetTabDescription();
    }
    string AnalysisServerCOM_TLB.ILra_Report.GetDescription()
    {
      return GetDescription();
    }

    /// <summary>
    /// Reports the chart's grouping from its first granularity item. Gran is the item's value
    /// parsed as an integer and Min is 1. Max is the rounded maximum of the grouped dimension's
    /// first value, or 100 if that dimension is not found. TimeScale is 0 for none, 2 for seconds,
    /// 3 for hours and 4 for days. Without a chart document every output is 0, and with no
    /// granularity items every output is -2. A dataset type (TimeScale 1) or an unmapped type
    /// (TimeScale -1) sets Gran, Min and Max to -1. The incoming TimeScale is ignored.
    /// </summary>
    [return: HRESULT]
    protected internal int GetGranularity(out int Gran, out int Max, out int Min, ref int TimeScale)
    {
      try
      {
        m_pLogger.Log(RCW_PCLogger.LogLevel.Info, "TLraCOM_Report.GetGranularity has entered.", "", -1);
        groupbydata.TLra_GranularityData GranObj = default;
        LRTypes.TRangePair DimRangePair = default;
        LRTypes.TRelatedContinuousDimensionValue RelatedDimRangeValue = default;
        groupbydata.TTimeScaleType ItemType = default;
        string GrpByName = default, GrpByItemStr = default;
        if (!(m_TabView.HasChartDocument()))
        {
          Gran = 0;
          Max = 0;
          Min = 0;
          TimeScale = 0;
          m_pLogger.Log(RCW_PCLogger.LogLevel.Info, "TLraCOM_Report.GetGranularity is exiting. (NOT m_TabView.HasChartDocument).", "", -1);
          return 0;
        }

        GranObj = m_TabView.GetChartDocument().GetChartDataObject().GetGranularityObject();
        if (GranObj.GranularityItemsCount > 0)
        {
          GranObj.GetGranularityItem(0, ref GrpByName, ref GrpByItemStr, ref ItemType);
          // StrToInt raises on a non-numeric item string; the exception reaches the outer catch
          // and is rethrown.
          Gran = SysUtils.StrToInt(GrpByItemStr);
          Min = 1;
          switch (ItemType)
          {
            case groupbydata.TTimeScaleType.tstnone:
              TimeScale = 0;
              break;
            case groupbydata.TTimeScaleType.tstdataset:
              TimeScale = 1;
              break;
            case groupbydata.TTimeScaleType.tstseconds:
              TimeScale = 2;
              break;
            case groupbydata.TTimeScaleType.tsthours:
              TimeScale = 3;
              break;
            case groupbydata.TTimeScaleType.tstdays:
              TimeScale = 4;
              break;
            default:
              TimeScale = -1;
              break;
          }

          // Looks up the dimension named by the granularity item so Max can be taken from its
          // range.
          dimension.TLra_Dimension DimensionObj = ((graphmetadatainfo.TLra_DimensionMetaDataInfo)m_TabView.GetChartDocument().GetChartDataObject().GetDimensionInfo()).GetDimensionObj(GrpByName);
          if (DimensionObj == null)
          {
            Max = 100;
          }
          else
          {
            double MaxDimValue;
            // Related continuous dimensions keep their range inside a value record, so they need
            // the other GetDimensionValue overload; both branches read only entry 0.
            if (DimensionObj is dimension.TLra_RelatedContinuousDimension)
            {
              DimensionObj.GetDimensionValue(0, ref RelatedDimRangeValue);
              MaxDimValue = RelatedDimRangeValue.Value.max;
            }
            else
            {
              DimensionObj.GetDimensionValue(0, ref DimRangePair);
              MaxDimValue = DimRangePair.max;
            }

            if (ItemType != groupbydata.TTimeScaleType.tstdataset)
            {
              // Math.Round rounds halves to even, so a maximum of 59.5 gives 60 and 58.5 gives 58.
              Max = (int)(long)Math.Round(MaxDimValue);
            }
            else
            {
              Max = 100;
            }
          }
        }
        else
        {
          Gran = -2;
          Min = -2;
          Max = -2;
          TimeScale = -2;
        }

        // Checked last so it overrides the values computed above, the dataset case included.
        if (TimeScale == -1 || TimeScale == 1)
        {
          Gran = -1;
          Min = -1;
          Max = -1;
        }

        int result = 0;
        m_pLogger.Log(RCW_PCLogger.LogLevel.Info, "TLraCOM_Report.GetGranularity has finished.", "", -1);
        return result;
      }
      catch (Exception E)
      {
        m_pLogger.Log(RCW_PCLogger.LogLevel.Error, "TLraCOM_Report.GetGranularity cannot be performed. Error description is " + E.Message, "", -1);
        throw;
      }
    }
    int AnalysisServerCOM_TLB.ILra_Report.GetGranularity(out int Gran, out int Max, out int Min, ref int TimeScale)
    {
      return GetGranularity(out Gran, out Max, out Min, ref TimeScale);
    }

    /// <summary>
    /// Replaces the first granularity item with one whose value is NewGran, then reapplies the
    /// grouping. GetGranularity supplies the allowed range. The change is made only when the
    /// current Gran is positive (not in the -1, -2 or 0 states) and Min &lt;= NewGran &lt;= Max.
    /// For example, with Min 1 and Max 60, 30 is accepted while 0 and 61 give E_FAIL. Without a
    /// chart document it returns S_OK and changes nothing.
    /// </summary>
    [return: HRESULT]
    protected internal int SetGranularity(int NewGran, int TimeScale)
    {
      int result = default;
      groupbydata.TTimeScaleType ItemType = default;
      string GrpByName = default, GrpByItemStr = default;
      int Gran = default, Max = default, Min = default, TempTimeScale = default;
      groupbydata.TLra_GranularityData GranObj;
      try
      {
        m_pLogger.Log(RCW_PCLogger.LogLevel.Info, "TLraCOM_Report.SetGranularity has entered.", "", -1);
        if (!(m_TabView.HasChartDocument()))
        {
          m_pLogger.Log(RCW_PCLogger.LogLevel.Info, "TLraCOM_Report.SetGranularity is exiting. (NOT m_TabView.HasChartDocument).", "", -1);
          return result;
        }

        // TempTimeScale only receives the current code; the caller's TimeScale is used only when
        // the new item is added.
        GetGranularity(out Gran, out Max, out Min, ref TempTimeScale);
        if (Gran > 0 && NewGran <= Max && NewGran >= Min)
        {
          GranObj = m_TabView.GetChartDocument().GetChartDataObject().GetGranularityObject();
          GranObj.GetGranularityItem(0, ref GrpByName, ref GrpByItemStr, ref ItemType);
          // ClearAll drops every item, so afterwards the data holds exactly one granularity item,
          // under the name read just above.
          GranObj.ClearAll();
          if (ItemType != groupbydata.TTimeScaleType.tstnone)
          {
            // The caller's code is shifted by one and cast, so the enum value used is the one
            // whose number is TimeScale + 1. An item whose current type is none keeps type none
            // whatever TimeScale is passed.
            GranObj.AddGranularityItem(GrpByName, SysUtils.IntToStr(NewGran), (groupbydata.TTimeScaleType)(TimeScale + 1));
          }
          else
          {
            GranObj.AddGranularityItem(GrpByName, SysUtils.IntToStr(NewGran), groupbydata.TTimeScaleType.tstnone);
          }

          // The data object applies the new item first, then the view redraws.
          m_TabView.GetChartDocument().GetChartDataObject().ApplyGranularityChange();
          m_TabView.Refresh();
          result = 0;
        }
        else
        {
          m_pLogger.Log(RCW_PCLogger.LogLevel.Error, "TLraCOM_Report.SetGranularity result is E_FAIL.", "", -1);
          result = unchecked((int)0x80004005);
        }

        m_pLogger.Log(RCW_PCLogger.LogLevel.Info, "TLraCOM_Report.SetGranularity has finished.", "", -1);
      }
      catch (Exception E)
      {
        m_pLogger.Log(RCW_PCLogger.LogLevel.Error, "TLraCOM_Report.SetGranularity cannot be performed. Error description is " + E.Message, "", -1);
        throw;
      }
      return result;
    }
    int AnalysisServerCOM_TLB.ILra_Report.SetGranularity(int NewGran, int TimeScale)
    {
      return SetGranularity(NewGran, TimeScale);
    }
    /// <summary>
    /// Returns the tab's user notes as one string, or an empty string when there are none. The last
    /// two characters are cut off, which for string-list text such as "a\r\nb\r\n" removes the
    /// final line break and gives "a\r\nb". Text of two characters or fewer gives an empty string.
    /// </summary>
    protected internal string GetNotes()
    {
      string Result = default;
      try
      {
        m_pLogger.Log(RCW_PCLogger.LogLevel.Info, "TLraCOM_Report.GetNotes has entered.", "", -1);
        if (m_TabView.GetTabUserNotes() != null)
        {
          string TmpStr = m_TabView.GetTabUserNotes().Text;
          Result = (TmpStr?.Length ?? 0) > 2 ? TmpStr.Substring(0, TmpStr.Length - 2) : "";
        }
        else
        {
          Result = "";
        }

        m_pLogger.Log(RCW_PCLogger.LogLevel.Info, "TLraCOM_Report.GetNotes has finished. It returns empty string.", "", -1);
      }
      catch (Exception E)
      {
        m_pLogger.Log(RCW_PCLogger.LogLevel.Error, "TLraCOM_Report.GetNotes cannot be performed. Error description is " + E.Message, "", -1);
        throw;
      }

      return Result;
    }
    string AnalysisServerCOM_TLB.ILra_Report.GetNotes()
    {
      return GetNotes();
    }
    protected internal Borland.Delphi.WordBool GetType()
    {
      Borland.Delphi.WordBool Result = default;
      return Result;
    }
    Borland.Delphi.WordBool AnalysisServerCOM_TLB.ILra_Report.GetType()
    {
      return GetType();
    }
    /// <summary>
    /// Returns true only when a chart document has data, its first series info exists, and that
    /// series info has both a continuous axis and a time-based X axis. Every other case, including
    /// no chart document, returns the default false.
    /// </summary>
    protected internal Borland.Delphi.WordBool IsXElapsedTime()
    {
      Borland.Delphi.WordBool Result = default;
      try
      {
        m_pLogger.Log(RCW_PCLogger.LogLevel.Info, "TLraCOM_Report.IsXElapsedTime has entered.", "", -1);
        if (m_TabView.HasChartDocument() && !m_TabView.GetChartDocument().GetChartDataObject().NoData && m_TabView.GetChartDocument().GetChartDataObject().get_SeriesInfo(0) != null)
        {
          int XIsElapsedTime;
          if (!m_TabView.GetChartDocument().GetChartDataObject().get_SeriesInfo(0).HasContinuousAxis || !m_TabView.GetChartDocument().GetChartDataObject().get_SeriesInfo(0).HasTimeBasedXAxis)
          {
            XIsElapsedTime = 0;
          }
          else
          {
            XIsElapsedTime = 1;
          }

          // A WordBool holds true as -1, so the flag 1 is negated to -1 and 0 stays 0.
          Result = (Borland.Delphi.WordBool)(-(XIsElapsedTime != 0 ? 1 : 0));
        }

        m_pLogger.Log(RCW_PCLogger.LogLevel.Info, "TLraCOM_Report.IsXElapsedTime has finished.", "", -1);
      }
      catch (Exception E)
      {
        m_pLogger.Log(RCW_PCLogger.LogLevel.Error, "TLraCOM_Report.IsXElapsedTime cannot be performed. Error description is " + E.Message, "", -1);
        throw;
      }

      return Result;
    }
    Borland.Delphi.WordBool AnalysisServerCOM_TLB.ILra_Report.IsXElapsedTime()
    {
      return IsXElapsedTime();
    }
    /// <summary>
    /// Assigning Text splits NoteText at its line breaks into the string list, which is handed to
    /// the tab view; GetNotes reads it back through the same Text property.
    /// </summary>
    [return: HRESULT]
    protected internal int SetNotes([In] string NoteText)
    {
      try
      {
        m_pLogger.Log(RCW_PCLogger.LogLevel.Info, "TLraCOM_Report.SetNotes has entered. Note text is " + NoteText, "", -1);
        TStringList Notes = new TStringList();
        Notes.Text = NoteText;
        m_TabView.SetTabUserNotes(Notes);
        int result = 0;
        m_pLogger.Log(RCW_PCLogger.LogLevel.Info, "TLraCOM_Report.SetNotes has finished.", "", -1);
        return result;
      }
      catch (Exception E)
      {
        m_pLogger.Log(RCW_PCLogger.LogLevel.Error, "TLraCOM_Report.SetNotes cannot be performed. Error description is " + E.Message, "", -1);
        throw;
      }
    }
    int AnalysisServerCOM_TLB.ILra_Report.SetNotes(string NoteText)
    {
      return SetNotes(NoteText);
    }
    /// <summary>
    /// Zooms the main chart's X axis to from..to_, in the units of the series' MaxOriginXVal, with
    /// 0 as the start. The zoom is undone first, and EndTime becomes the largest MaxOriginXVal of
    /// the view's series infos. Only DateTime X axes are zoomed. A range of exactly 0..EndTime
    /// leaves the chart unzoomed, and so does an EndTime of 0, which keeps the division from
    /// running. Views that are neither single nor overlay forms keep EndTime 0 and are left as they
    /// are. Returns S_OK; exceptions are logged and rethrown.
    /// </summary>
    [return: HRESULT]
    protected internal virtual int ZoomX(int from, int to_)
    {
      int Result = default;
      double StartTime = default, EndTime = default, TimeLength = default;
      LraSeries.TLra_SeriesInfo[] SeriesInfoArray = null;
      try
      {
        m_pLogger.Log(RCW_PCLogger.LogLevel.Info, "TLraCOM_Report.ZoomX has entered.", "", -1);
        if (!(m_TabView.HasChartDocument()))
        {
          m_pLogger.Log(RCW_PCLogger.LogLevel.Info, "TLraCOM_Report.ZoomX is exiting. (NOT m_TabView.HasChartDocument).", "", -1);
          return Result;
        }

        StartTime = 0;
        EndTime = 0;
        if (m_TabView is LraSingleChartFrm.TLra_SingleChartForm)
        {
          EndTime = ((LraSingleChartFrm.TLra_SingleChartForm)m_TabView).m_SeriesInfo.MaxOriginXVal;
          m_TabView.GetMainChart().UndoZoom();
        }
        else
        {
          if (m_TabView is LraOverlayForm.TLra_OverlayChartForm)
          {
            m_TabView.GetMainChart().UndoZoom();
            // Overlay forms hold several series infos, and the loop keeps the largest end: ends of
            // 120 and 300 give 300.
            SeriesInfoArray = ((LraOverlayForm.TLra_OverlayChartForm)m_TabView).GetTheSeriesInfoArray();
            LraSeries.TLra_SeriesInfo SeriesInfo;
            int index, stop;
            index = 0;
            if (SeriesInfoArray != null)
            {
              stop = SeriesInfoArray.Length - 1;
            }
            else
            {
              stop = -1;
            }

            if (stop >= index)
            {
              do
              {
                SeriesInfo = SeriesInfoArray[index];
                if (EndTime < SeriesInfo.MaxOriginXVal)
                {
                  EndTime = SeriesInfo.MaxOriginXVal;
                }

                index++;
              }
              while (index <= stop);
            }
          }
        }

        if (m_TabView.GetMainChart().get_Series(0).XValues.DateTime)
        {
          // Repaint runs after UndoZoom and before ChartRect is read, so the rectangle used below
          // comes from the unzoomed chart.
          m_TabView.GetMainChart().Repaint();
          TRect MChartRect = m_TabView.GetMainChart().ChartRect;
          TimeLength = (double)MChartRect.Right - (double)MChartRect.Left;
          if (!(EndTime == StartTime))
          {
            // Compares the int arguments with the double bounds; only a range other than exactly
            // 0..EndTime is zoomed.
            if (to_ != EndTime || from != StartTime)
            {
              // Converts units to pixels. With a ChartRect Left of 50 and Right of 450 (400 px)
              // and an EndTime of 200, TimeLength is 2 px per unit. Then from 50 and to_ 100 give
              // Right 50 + 200 + 1 = 251 and Left 50 + 100 - 1 = 149. Right is set first because
              // both lines must use the original Left.
              TimeLength = (TimeLength / (EndTime - StartTime));
              MChartRect.Right = (int)((long)MChartRect.Left + (long)Math.Truncate(to_ * TimeLength) + 1);
              MChartRect.Left = (int)((long)MChartRect.Left + (long)Math.Truncate(from * TimeLength) - 1);
              m_TabView.GetMainChart().ZoomRect(MChartRect);
            }
          }
        }

        Result = 0;
        m_pLogger.Log(RCW_PCLogger.LogLevel.Info, "TLraCOM_Report.ZoomX has finished.", "", -1);
        return Result;
      }
      catch (Exception E)
      {
        m_pLogger.Log(RCW_PCLogger.LogLevel.Error, "TLraCOM_Report.ZoomX cannot be performed. Error description is " + E.Message, "", -1);
        throw;
      }
    }
    int AnalysisServerCOM_TLB.ILra_Report.ZoomX(int from, int to_)
    {
      return ZoomX(from, to_);
    }
    /// <summary>
    /// Returns the X range ZoomX works in: startT is 0 and endT is the largest MaxOriginXVal
    /// truncated to int. Both stay -1 when the view is not a chart form, when the X values are not
    /// DateTime, or when the form is neither single nor overlay. The result is S_OK in all of these
    /// cases, and exceptions are logged and rethrown.
    /// </summary>
    [return: HRESULT]
    protected internal int GetStartEndTime(out int startT, out int endT)
    {
      int Result = default;
      try
      {
        m_pLogger.Log(RCW_PCLogger.LogLevel.Info, "TLraCOM_Report.GetStartEndTime has entered.", "", -1);
        // Both out values are assigned before any check so that every return path, including the
        // early one, leaves them set.
        startT = -1;
        endT = -1;
        if (!(m_TabView is LraChartForm.TLra_ChartForm))
        {
          m_pLogger.Log(RCW_PCLogger.LogLevel.Info, "TLraCOM_Report.GetStartEndTime is exiting. (NOT (m_TabView is TLra_ChartForm)).", "", -1);
          return Result;
        }

        if (m_TabView.GetMainChart().get_Series(0).XValues.DateTime)
        {
          if (m_TabView is LraSingleChartFrm.TLra_SingleChartForm)
          {
            endT = (int)((long)((LraSingleChartFrm.TLra_SingleChartForm)m_TabView).m_SeriesInfo.MaxOriginXVal);
            startT = 0;
          }
          else
          {
            if (m_TabView is LraOverlayForm.TLra_OverlayChartForm)
            {
              LraSeries.TLra_SeriesInfo SeriesInfo;
              LraSeries.TLra_SeriesInfo[] SeriesInfoArray;
              int index, stop;
              SeriesInfoArray = ((LraOverlayForm.TLra_OverlayChartForm)m_TabView).GetTheSeriesInfoArray();
              index = 0;
              if (SeriesInfoArray != null)
              {
                stop = SeriesInfoArray.Length - 1;
              }
              else
              {
                stop = -1;
              }

              if (stop >= index)
              {
                do
                {
                  SeriesInfo = SeriesInfoArray[index];
                  // Each end is compared with the already truncated endT, so ends of 10.7 then
                  // 10.2 leave endT at 10. startT becomes 0 only once some end is above -1.
                  if (endT < SeriesInfo.MaxOriginXVal)
                  {
                    endT = (int)((long)SeriesInfo.MaxOriginXVal);
                    startT = 0;
                  }

                  index++;
                }
                while (index <= stop);
              }
            }
          }
        }

        Result = 0;
        m_pLogger.Log(RCW_PCLogger.LogLevel.Info, "TLraCOM_Report.GetStartEndTime has finished.", "", -1);
        return Result;
      }
      catch (Exception E)
      {
        m_pLogger.Log(RCW_PCLogger.LogLevel.Error, "TLraCOM_Report.GetStartEndTime cannot be performed. Error description is " + E.Message, "", -1);
        throw;
      }
    }
    int AnalysisServerCOM_TLB.ILra_Report.GetStartEndTime(out int startT, out int endT)
    {
      return GetStartEndTime(out startT, out endT);
    }
    protected internal LRView.TLra_TabView GetReportObject()
    {
      return m_TabView;
    }
    LRView.TLra_TabView AnalysisServerCOM_TLB.ILra_Report.GetReportObject()
    {
      return GetReportObject();
    }
    protected internal int GetReportID()
    {
      return m_ID;
    }
    int AnalysisServerCOM_TLB.ILra_Report.GetReportID()
    {
      return GetReportID();
    }
    /// <summary>
    /// Passes through the chart data object's custom string; without a chart document it returns
    /// null, the string default.
    /// </summary>
    protected internal string GetCustomData()
    {
      string Result = default;
      try
      {
        m_pLogger.Log(RCW_PCLogger.LogLevel.Info, "TLraCOM_Report.GetCustomData has entered.", "", -1);
        if (m_TabView.HasChartDocument())
        {
          Result = m_TabView.GetChartDocument().GetChartDataObject().GetCustomData();
        }

        m_pLogger.Log(RCW_PCLogger.LogLevel.Info, "TLraCOM_Report.GetCustomData has finished. It returns " + Result, "", -1);
      }
      catch (Exception E)
      {
        m_pLogger.Log(RCW_PCLogger.LogLevel.Error, "TLraCOM_Report.GetCustomData cannot be performed. Error description is " + E.Message, "", -1);
        throw;
      }

      return Result;
    }
    string AnalysisServerCOM_TLB.ILra_Report.GetCustomData()
    {
      return GetCustomData();
    }
    /// <summary>
    /// Stores CustomData on the chart data object for GetCustomData to return; without a chart
    /// document the value is not stored anywhere.
    /// </summary>
    protected internal void SetCustomData([In] string CustomData)
    {
      try
      {
        m_pLogger.Log(RCW_PCLogger.LogLevel.Info, "TLraCOM_Report.SetCustomData has entered. CustomData is " + CustomData, "", -1);
        if (m_TabView.HasChartDocument())
        {
          m_TabView.GetChartDocument().GetChartDataObject().SetCustomData(CustomData);
        }

        m_pLogger.Log(RCW_PCLogger.LogLevel.Info, "TLraCOM_Report.SetCustomData has finished.", "", -1);
      }
      catch (Exception E)
      {
        m_pLogger.Log(RCW_PCLogger.LogLevel.Error, "TLraCOM_Report.SetCustomData cannot be performed. Error description is " + E.Message, "", -1);
        throw;
      }
    }
    void AnalysisServerCOM_TLB.ILra_Report.SetCustomData(string CustomData)
    {
      SetCustomData(CustomData);
    }
    /// <summary>
    /// Returns the chart's 3D depth percentage only while the 3D view is on. A flat chart or a
    /// missing main chart gives 0, even if a percentage is stored.
    /// </summary>
    protected internal int Get3DPercent()
    {
      int result = default;
      try
      {
        m_pLogger.Log(RCW_PCLogger.LogLevel.Info, "TLraCOM_Report.Get3DPercent has entered.", "", -1);
        result = 0;
        if (m_TabView.HasMainChart() && m_TabView.GetMainChart().View3D)
        {
          result = m_TabView.GetMainChart().Chart3DPercent;
        }

        m_pLogger.Log(RCW_PCLogger.LogLevel.Info, "TLraCOM_Report.Get3DPercent has finished. It returns " + SysUtils.IntToStr(result), "", -1);
      }
      catch (Exception E)
      {
        m_pLogger.Log(RCW_PCLogger.LogLevel.Error, "TLraCOM_Report.Get3DPercent cannot be performed. Error description is " + E.Message, "", -1);
        throw;
      }

      return result;
    }
    int AnalysisServerCOM_TLB.ILra_Report.Get3DPercent()
    {
      return Get3DPercent();
    }
    /// <summary>
    /// A positive lngPercent turns 3D on in both the chart document and the main chart and sets the
    /// depth on the chart. Zero or a negative value turns 3D off in both and leaves the stored
    /// depth unchanged, so Get3DPercent then reports 0. Each object is updated only if it is
    /// present.
    /// </summary>
    protected internal void Set3DPercent(int lngPercent)
    {
      try
      {
        m_pLogger.Log(RCW_PCLogger.LogLevel.Info, "TLraCOM_Report.Set3DPercent has entered. Precent is " + SysUtils.IntToStr(lngPercent), "", -1);
        if (lngPercent > 0)
        {
          if (m_TabView.HasChartDocument())
          {
            m_TabView.GetChartDocument().View3D = true;
          }

          if (m_TabView.HasMainChart())
          {
            m_TabView.GetMainChart().Chart3DPercent = lngPercent;
            m_TabView.GetMainChart().View3D = true;
          }
        }
        else
        {
          if (m_TabView.HasChartDocument())
          {
            m_TabView.GetChartDocument().View3D = false;
          }

          if (m_TabView.HasMainChart())
          {
            m_TabView.GetMainChart().View3D = false;
          }
        }

        m_pLogger.Log(RCW_PCLogger.LogLevel.Info, "TLraCOM_Report.Set3DPercent has finished.", "", -1);
      }
      catch (Exception E)
      {
        m_pLogger.Log(RCW_PCLogger.LogLevel.Error, "TLraCOM_Report.Set3DPercent cannot be performed. Error description is " + E.Message, "", -1);
        throw;
      }
    }
    void AnalysisServerCOM_TLB.ILra_Report.Set3DPercent(int lngPercent)
    {
      Set3DPercent(lngPercent);
    }
    /// <summary>
    /// Sets the title on both the chart document and the main chart. The chart's title lines are
    /// cleared before the new text is appended, so the title ends up as that single entry rather
    /// than an extra line.
    /// </summary>
    protected internal void SetGraphTitle([In] string bsNewTitle)
    {
      try
      {
        m_pLogger.Log(RCW_PCLogger.LogLevel.Info, "TLraCOM_Report.SetGraphTitle has entered. NewTitle is " + bsNewTitle, "", -1);
        if (m_TabView.HasChartDocument())
        {
          m_TabView.GetChartDocument().ChartTitle = bsNewTitle;
        }

        if (m_TabView.HasMainChart())
        {
          m_TabView.GetMainChart().Title.Text.Clear();
          m_TabView.GetMainChart().Title.Text.Append(bsNewTitle);
        }

        m_pLogger.Log(RCW_PCLogger.LogLevel.Info, "TLraCOM_Report.SetGraphTitle has finished.", "", -1);
      }
      catch (Exception E)
      {
        m_pLogger.Log(RCW_PCLogger.LogLevel.Error, "TLraCOM_Report.SetGraphTitle cannot be performed. Error description is " + E.Message, "", -1);
        throw;
      }
    }
    void AnalysisServerCOM_TLB.ILra_Report.SetGraphTitle(string bsNewTitle)
    {
      SetGraphTitle(bsNewTitle);
    }
    /// <summary>
    /// Writes the main chart to a PNG file, adding ".png" when the name does not contain it. As in
    /// GetGraphAsJPEG, legend visibility follows LegendInGraph during the capture and is restored
    /// in the finally, which also runs on the early returns. A bitmap is captured first, and a null
    /// bitmap or a null PNG image ends the call with S_OK and no file. A failed save is logged but
    /// still returns S_OK; any other exception returns E_FAIL instead of being rethrown.
    /// </summary>
    [return: HRESULT]
    protected internal int GetGraphAsPng([In] string FileName, int Width, int Height, int LegendInGraph)
    {
      m_pLogger.Log(RCW_PCLogger.LogLevel.Info, "TLraCOM_Report.GetGraphAsPng has entered. File name is " + FileName, "", -1);
      int result = 0;
      bool Visible = false;
      try
      {
        if (m_TabView.HasMainChart())
        {
          Visible = m_TabView.GetMainChart().Legend.Visible;
          m_TabView.GetMainChart().Legend.Visible = LegendInGraph != 0;
        }

        Borland.Vcl.TBitmap BitmapImage = null;
        try
        {
          // As in GetGraphAsJPEG, a zero Width or Height requests -1 by -1.
          if (Width != 0 && Height != 0)
          {
            BitmapImage = m_TabView.GetImgAsBitMap(null, Width, Height);
          }
          else
          {
            BitmapImage = m_TabView.GetImgAsBitMap(null, -1, -1);
          }

          if (BitmapImage == null)
          {
            m_pLogger.Log(RCW_PCLogger.LogLevel.Error, "TLraCOM_Report.GetGraphAsPng is exiting. BitmapImage = nil. (Returns S_OK;)", "", -1);
            return result;
          }

          string PngFileName;
          if (!string.IsNullOrEmpty(Workarounds.Units.Workarounds.AnsiStrPos(FileName, ".png")))
          {
            PngFileName = FileName;
          }
          else
          {
            PngFileName = FileName + ".png";
          }

          JPEGWorkarounds.TTypedImage ImgPng = m_TabView.GetImgAsPNG(Width, Height);
          if (ImgPng == null)
          {
            m_pLogger.Log(RCW_PCLogger.LogLevel.Error, "TLraCOM_Report.GetGraphAsPng is exiting. ImgPng = nil. (Returns S_OK;)", "", -1);
            return result;
          }

          try
          {
            // The inner catch turns a save error into an S_OK return, while the surrounding
            // finally still frees ImgPng.
            try
            {
              ImgPng.SaveToFile(PngFileName, System.Drawing.Imaging.ImageFormat.Png);
            }
            catch (Exception E)
            {
              m_pLogger.Log(RCW_PCLogger.LogLevel.Error, "TLraCOM_Report.GetGraphAsPng ERROR. Cannot save to file. Error:" + E.Message + " FileName:" + FileName + " (Returns S_OK;)", "", -1);
              return result;
            }
          }
          finally
          {
            ImgPng.Free();
          }
        }
        finally
        {
          // Runs on every path out of the inner try, including the returns above, so the bitmap is
          // freed and the legend restored.
          if (BitmapImage != null)
          {
            BitmapImage.Free();
          }

          if (m_TabView.HasMainChart())
          {
            m_TabView.GetMainChart().Legend.Visible = Visible;
          }
        }

        m_pLogger.Log(RCW_PCLogger.LogLevel.Info, "TLraCOM_Report.GetGraphAsPng has finished.", "", -1);
      }
      catch (Exception E)
      {
        result = unchecked((int)0x80004005);
        m_pLogger.Log(RCW_PCLogger.LogLevel.Error, "TLraCOM_Report.GetGraphAsPng cannot be performed, returns E_FAIL. Error description is " + E.Message, "", -1);
      }

      return result;
    }
    int AnalysisServerCOM_TLB.ILra_Report.GetGraphAsPng(string FileName, int Width, int Height, int LegendInGraph)
    {
      return GetGraphAsPng(FileName, Width, Height, LegendInGraph);
    }

    /// <summary>
    /// Sets the back wall, panel, left wall and bottom wall colours of the main chart, then
    /// refreshes the chart once. Each argument is an RGB integer that ReverseRGB reorders before
    /// use, and -1 keeps the current colour. For example, BackColor 16711680 becomes 255, while
    /// PanelColor -1 leaves the panel as it is. Values outside 0..16777215 other than -1 become 0.
    /// No main chart gives S_OK; exceptions give E_FAIL.
    /// </summary>
    [return: HRESULT]
    protected internal int SetGraphColors(int BackColor, int PanelColor, int LeftWallColor, int BottomWallColor)
    {
      m_pLogger.Log(RCW_PCLogger.LogLevel.Info, "TLraCOM_Report.SetGraphColors has entered.", "", -1);
      int result = 0;
      TColor TmpColor = default;
      if (!(m_TabView.HasMainChart()))
      {
        m_pLogger.Log(RCW_PCLogger.LogLevel.Info, "TLraCOM_Report.SetGraphColors is exiting. (NOT m_TabView.HasMainChart).", "", -1);
      }
      else
      {
        try
        {
          // The current colour is read first so the same write below serves both the keep case and
          // the replace case.
          TmpColor = m_TabView.GetMainChart().BackWall.Color;
          if (BackColor != -1)
          {
            TmpColor = (TColor)ReverseRGB(BackColor);
          }

          m_TabView.GetMainChart().BackWall.Color = TmpColor;
          TmpColor = m_TabView.GetMainChart().Color;
          if (PanelColor != -1)
          {
            TmpColor = (TColor)ReverseRGB(PanelColor);
          }

          m_TabView.GetMainChart().Color = TmpColor;
          TmpColor = m_TabView.GetMainChart().LeftWall.Color;
          if (LeftWallColor != -1)
          {
            TmpColor = (TColor)ReverseRGB(LeftWallColor);
          }

          m_TabView.GetMainChart().LeftWall.Color = TmpColor;
          TmpColor = m_TabView.GetMainChart().BottomWall.Color;
          if (BottomWallColor != -1)
          {
            TmpColor = (TColor)ReverseRGB(BottomWallColor);
          }

          m_TabView.GetMainChart().BottomWall.Color = TmpColor;
          m_TabView.GetMainChart().Refresh();
          m_pLogger.Log(RCW_PCLogger.LogLevel.Info, "TLraCOM_Report.SetGraphColors has finished.", "", -1);
        }
        catch (Exception E)
        {
          result = unchecked((int)0x80004005);
          m_pLogger.Log(RCW_PCLogger.LogLevel.Error, "TLraCOM_Report.SetGraphColors cannot be performed, returns E_FAIL. Error description is " + E.Message, "", -1);
        }
      }

      return result;
    }
    int AnalysisServerCOM_TLB.ILra_Report.SetGraphColors(int BackColor, int PanelColor, int LeftWallColor, int BottomWallColor)
    {
      return SetGraphColors(BackColor, PanelColor, LeftWallColor, BottomWallColor);
    }
    /// <summary>
    /// Swaps the lowest and highest bytes of a 24-bit colour and keeps the middle byte. For 1193046
    /// (bytes 0x12 0x34 0x56): B is 86, G is 52, R is 18, and the result is 18 + 256*52 + 65536*86
    /// = 5649426 (0x563412). Applying it twice gives back the input. Inputs below 0 or above
    /// 16777215, the largest 24-bit value, return 0.
    /// </summary>
    protected internal int ReverseRGB(int InRGB)
    {
      int Result = default, TmpRGB = default;
      try
      {
        m_pLogger.Log(RCW_PCLogger.LogLevel.Info, "TLraCOM_Report.ReverseRGB has entered. InRGB is " + SysUtils.IntToStr(InRGB), "", -1);
        Result = 0;
        if (InRGB < 0 || InRGB > 16777215)
        {
          m_pLogger.Log(RCW_PCLogger.LogLevel.Info, "TLraCOM_Report.ReverseRGB is exiting. (InRGB < 0) or (InRGB > 16777215). It returns " + SysUtils.IntToStr(Result), "", -1);
          return Result;
        }

        TmpRGB = InRGB;
        int R, G, B;
        // Low byte first: % 256 takes the low byte and / 256 shifts the rest down.
        B = TmpRGB % 256;
        TmpRGB = TmpRGB / 256;
        G = TmpRGB % 256;
        R = TmpRGB / 256;
        Result = R + 256 * G + 65536 * B;
        m_pLogger.Log(RCW_PCLogger.LogLevel.Info, "TLraCOM_Report.ReverseRGB has finished. It returns " + SysUtils.IntToStr(Result), "", -1);
      }
      catch (Exception E)
      {
        m_pLogger.Log(RCW_PCLogger.LogLevel.Error, "TLraCOM_Report.ReverseRGB cannot be performed. Error description is " + E.Message, "", -1);
        throw;
      }
      return Result;
    }
    /// <summary>
    /// Returns the scale of the first series, searching all series infos of the chart data in
    /// order, whose title equals Name. Returns -1 when no series matches or there is no chart
    /// document. A null Name and a null title both compare as empty.
    /// </summary>
    protected internal double GetScaleForMeasurement([In] string Name)
    {
      int stop1;
      bool Found;
      double result;
      LraSeries.TScaleStruct ScaleStruct;
      try
      {
        m_pLogger.Log(RCW_PCLogger.LogLevel.Info, "TLraCOM_Report.GetScaleForMeasurement has entered. Name is " + Name, "", -1);
        result = -1;
        Found = false;
        if (!(m_TabView.HasChartDocument()))
        {
          m_pLogger.Log(RCW_PCLogger.LogLevel.Info, "TLraCOM_Report.GetScaleForMeasurement is exiting. (NOT m_TabView.HasChartDocument). It returns " + SysUtils.FloatToStr(result), "", -1);
          return result;
        }

        int index, stop;
        index = 0;
        LraSeries.TLra_SeriesInfo[] SeriesInfoArray = m_TabView.GetChartDocument().GetChartDataObject().SeriesInfoArray;
        if (SeriesInfoArray != null)
        {
          stop = SeriesInfoArray.Length - 1;
        }
        else
        {
          stop = -1;
        }

        if (stop >= index)
        {
          do
          {
            // SeriesInfoArray only sets the loop bound; each entry is fetched through
            // get_SeriesInfo with the same index.
            LraSeries.TLra_SeriesInfo SeriesInfo = m_TabView.GetChartDocument().GetChartDataObject().get_SeriesInfo(index);
            int index1;
            index1 = 0;
            stop1 = SeriesInfo.GetSeriesCount() - 1;
            if (stop1 >= index1)
            {
              do
              {
                // The first match ends the inner loop and the Found check below ends the outer
                // one, so later series with the same title are never read.
                if ((SeriesInfo.GetSeries(index1).Title ?? "") == (Name ?? ""))
                {
                  // The scale is read from SeriesList item index1, at the same position as the
                  // series whose title matched.
                  ScaleStruct = SeriesInfo.SeriesList.get_Items(index1).SeriesScale;
                  result = ScaleStruct.Scale;
                  Found = true;
                  break;
                }

                index1++;
              }
              while (index1 <= stop1);
            }

            if (Found)
            {
              break;
            }

            index++;
          }
          while (index <= stop);
        }

        m_pLogger.Log(RCW_PCLogger.LogLevel.Info, "TLraCOM_Report.GetScaleForMeasurement has finished. It returns " + SysUtils.FloatToStr(result), "", -1);
      }
      catch (Exception E)
      {
        m_pLogger.Log(RCW_PCLogger.LogLevel.Error, "TLraCOM_Report.GetScaleForMeasurement cannot be performed. Error description is " + E.Message, "", -1);
        throw;
      }

      return result;
    }
    double AnalysisServerCOM_TLB.ILra_Report.GetScaleForMeasurement(string Name)
    {
      return GetScaleForMeasurement(Name);
    }
    /// <summary>
    /// Sets the scale of the first series titled Name and refreshes the matching chart series from
    /// it. A Scale of 0 or less gives E_FAIL. No chart document or no main chart gives S_OK with no
    /// change. No matching title, or any exception, gives E_FAIL.
    /// </summary>
    [return: HRESULT]
    protected internal int SetScaleForMeasurement([In] string Name, double Scale)
    {
      m_pLogger.Log(RCW_PCLogger.LogLevel.Info, "TLraCOM_Report.SetScaleForMeasurement has entered. Name is " + Name, "", -1);
      int stop1;
      LraSeries.TLra_SeriesInfo SeriesInfo;
      int SeriesNumber, Result;
      if (Scale <= 0)
      {
        Result = unchecked((int)0x80004005);
        m_pLogger.Log(RCW_PCLogger.LogLevel.Error, "TLraCOM_Report.SetScaleForMeasurement is exiting. (Scale <= 0). Returns E_FAIL.", "", -1);
      }
      else
      {
        Result = 0;
        if (!(m_TabView.HasChartDocument()))
        {
          m_pLogger.Log(RCW_PCLogger.LogLevel.Info, "TLraCOM_Report.SetScaleForMeasurement is exiting. (NOT m_TabView.HasChartDocument). Returns S_OK.", "", -1);
        }
        else
        {
          if (!(m_TabView.HasMainChart()))
          {
            m_pLogger.Log(RCW_PCLogger.LogLevel.Info, "TLraCOM_Report.SetScaleForMeasurement is exiting. (NOT m_TabView.HasMainChart). Returns S_OK.", "", -1);
          }
          else
          {
            bool SeriesFound;
            int index, stop, index1;
            try
            {
              SeriesFound = false;
              // SeriesNumber counts series across all series infos in order, so the chart's series
              // list must follow the same order. It is not incremented on the match: with 2 series
              // in the first info and a match at the second series of the next, it is 2 + 1 = 3.
              SeriesNumber = 0;
              index = 0;
              LraSeries.TLra_SeriesInfo[] SeriesInfoArray = m_TabView.GetChartDocument().GetChartDataObject().SeriesInfoArray;
              if (SeriesInfoArray != null)
              {
                stop = SeriesInfoArray.Length - 1;
              }
              else
              {
                stop = -1;
              }

              if (stop >= index)
              {
                do
                {
                  SeriesInfo = m_TabView.GetChartDocument().GetChartDataObject().get_SeriesInfo(index);
                  index1 = 0;
                  stop1 = SeriesInfo.GetSeriesCount() - 1;
                  if (stop1 >= index1)
                  {
                    do
                    {
                      if ((SeriesInfo.GetSeries(index1).Title ?? "") == (Name ?? ""))
                      {
                        // The new scale is stored before ValuesToChartSeries is called for the
                        // chart series at position SeriesNumber, so that call sees it.
                        SeriesInfo.SetScaleForSeries(index1, Scale);
                        SeriesInfo.GetSeries(index1).ValuesToChartSeries(SeriesInfo, m_TabView.GetMainChart().SeriesList.get_Items(SeriesNumber));
                        SeriesFound = true;
                        break;
                      }

                      SeriesNumber++;
                      index1++;
                    }
                    while (index1 <= stop1);
                  }

                  if (SeriesFound)
                  {
                    break;
                  }

                  index++;
                }
                while (index <= stop);
              }

              if (!(SeriesFound))
              {
                m_pLogger.Log(RCW_PCLogger.LogLevel.Error, "TLraCOM_Report.SetScaleForMeasurement result is E_FAIL. (Found flag is false).", "", -1);
                Result = unchecked((int)0x80004005);
              }

              m_pLogger.Log(RCW_PCLogger.LogLevel.Info, "TLraCOM_Report.SetScaleForMeasurement has finished.", "", -1);
            }
            catch (Exception E)
            {
              Result = unchecked((int)0x80004005);
              m_pLogger.Log(RCW_PCLogger.LogLevel.Error, "TLraCOM_Report.SetScaleForMeasurement cannot be performed, returns E_FAIL. Error description is " + E.Message, "", -1);
            }
          }
        }
      }

      return Result;
    }
    int AnalysisServerCOM_TLB.ILra_Report.SetScaleForMeasurement(string Name, double Scale)
    {
      return SetScaleForMeasurement(Name, Scale);
    }
    /// <summary>
    /// Builds the legend table as a two-dimensional variant array of strings for COM clients,
    /// indexed [row, column] from 0. Row 0 is copied as it stands. In later rows, column 0 holds a
    /// colour that goes through ReverseRGB, and a value that is not an integer becomes "-1".
    /// Without a chart document or legend array, the result is the integer 1 instead of an array.
    /// Exceptions are logged and rethrown.
    /// </summary>
    [return: OleVariant]
    protected internal virtual object GetMeasurementsData()
    {
      object TmpVarArray;
      object Result;
      string[][] LegendArr;
      string TmpStr;
      int LegendColor, ReversedColor;
      try
      {
        m_pLogger.Log(RCW_PCLogger.LogLevel.Info, "TLraCOM_Report.GetMeasurementsData has entered.", "", -1);
        Result = 1;
        LegendArr = null;
        if (!(m_TabView.HasChartDocument()))
        {
          m_pLogger.Log(RCW_PCLogger.LogLevel.Info, "TLraCOM_Report.GetMeasurementsData is exiting. (NOT m_TabView.HasChartDocument).", "", -1);
          return Result;
        }

        // Columns are copied to the series infos, then every series info builds its legend matrix,
        // and only then is the combined legend array requested.
        m_TabView.GetChartDocument().CopyColumnsToSeriesInfos();
        int index, stop;
        index = 0;
        LraSeries.TLra_SeriesInfo[] SeriesInfoArray = m_TabView.GetChartDocument().GetChartDataObject().SeriesInfoArray;
        if (SeriesInfoArray != null)
        {
          stop = SeriesInfoArray.Length - 1;
        }
        else
        {
          stop = -1;
        }

        if (stop >= index)
        {
          do
          {
            m_TabView.GetChartDocument().GetChartDataObject().SeriesInfoArray[index].CreateLegendMatrix();
            index++;
          }
          while (index <= stop);
        }

        LegendArr = m_TabView.GetChartDocument().GetChartDataObject().GetLegendArr(true, -1);
        if (LegendArr == null)
        {
          m_pLogger.Log(RCW_PCLogger.LogLevel.Info, "TLraCOM_Report.GetMeasurementsData is exiting. (LegendArr = nil).", "", -1);
          return Result;
        }

        // The column count is taken from row 0 and used for every row.
        int ColumnCount = LegendArr[0] != null ? LegendArr[0].Length : 0;
        // Bounds come as low and high for each dimension in turn, so 3 rows of 4 columns give {0,
        // 2, 0, 3}.
        TmpVarArray = Borland.Vcl.Units.Variants.VarArrayCreate(new int[] { 0, LegendArr.Length - 1, 0, ColumnCount - 1 }, Borland.Vcl.Units.Variants.varVariant);
        int index1, stop1, index2, stop2;
        index1 = 0;
        stop1 = LegendArr.Length - 1;
        if (stop1 >= index1)
        {
          do
          {
            index2 = 0;
            stop2 = ColumnCount - 1;
            if (stop2 >= index2)
            {
              do
              {
                // For example, "255" becomes ReverseRGB(255) = 16711680 and is written back as the
                // string "16711680".
                if (index1 > 0 && index2 == 0)
                {
                  try
                  {
                    LegendColor = SysUtils.StrToInt(LegendArr[index1][index2]);
                    ReversedColor = ReverseRGB(LegendColor);
                    TmpStr = SysUtils.IntToStr(ReversedColor);
                  }
                  catch (Exception)
                  {
                    TmpStr = "-1";
                  }
                }
                else
                {
                  TmpStr = LegendArr[index1][index2];
                }

                ((Array)TmpVarArray).SetValue(TmpStr, index1, index2);
                index2++;
              }
              while (index2 <= stop2);
            }

            index1++;
          }
          while (index1 <= stop1);
        }

        Result = TmpVarArray;
        m_pLogger.Log(RCW_PCLogger.LogLevel.Info, "TLraCOM_Report.GetMeasurementsData has finished.", "", -1);
      }
      catch (Exception E)
      {
        m_pLogger.Log(RCW_PCLogger.LogLevel.Error, "TLraCOM_Report.GetMeasurementsData cannot be performed. Error description is " + E.Message, "", -1);
        throw;
      }

      return Result;
    }
    object AnalysisServerCOM_TLB.ILra_Report.GetMeasurementsData()
    {
      return GetMeasurementsData();
    }
    /// <summary>
    /// Filters the chart to the time range From..To_ by building a one-range copy of the time
    /// dimension and passing it to ApplyFilter, whose 1 or 0 result is returned. From &gt;= To_
    /// gives E_INVALIDARG and a missing time dimension gives E_FAIL. No chart document gives S_OK,
    /// and other exceptions give E_FAIL.
    /// </summary>
    [return: HRESULT]
    protected internal int ApplyTimeFilter(int From, int To_)
    {
      m_pLogger.Log(RCW_PCLogger.LogLevel.Info, "TLraCOM_Report.ApplyTimeFilter has entered.", "", -1);
      int result = 0;
      dimension.TLra_Dimension TimeDimension = null;
      if (!(m_TabView.HasChartDocument()))
      {
        m_pLogger.Log(RCW_PCLogger.LogLevel.Info, "TLraCOM_Report.ApplyTimeFilter is exiting. (NOT m_TabView.HasChartDocument). It returns S_OK", "", -1);
      }
      else
      {
        TimeDimension = null;
        try
        {
          dimension.TLra_Dimension DimensionObj;
          LraChartData.TLra_ChartData ChartDataObj;
          LRTypes.TRangePair ARange = default;
          ARange.min = From;
          ARange.max = To_;
          if (From >= To_)
          {
            result = unchecked((int)0x80070057);
            m_pLogger.Log(RCW_PCLogger.LogLevel.Error, "TLraCOM_Report.ApplyTimeFilter is exiting. (From >= To_). It returns E_INVALIDARG", "", -1);
            return result;
          }

          ChartDataObj = m_TabView.GetChartDocument().GetChartDataObject().GetDataObject();
          DimensionObj = ((graphmetadatainfo.TLra_DimensionMetaDataInfo)ChartDataObj.GetDimensionInfo()).GetDimensionObj(LraConstants.Units.LraConstants.TIME_DIM_NAME);
          if (DimensionObj == null)
          {
            result = unchecked((int)0x80004005);
            m_pLogger.Log(RCW_PCLogger.LogLevel.Error, "TLraCOM_Report.ApplyTimeFilter is exiting. (DimensionObj = nil). It returns E_FAIL", "", -1);
            return result;
          }

          // Activator builds a new object of the dimension's runtime type, so that type needs a
          // public parameterless constructor. ClearAll and AddDimensionValue then act on this new
          // object, not on DimensionObj.
          TimeDimension = (dimension.TLra_Dimension)Activator.CreateInstance(DimensionObj.GetType());
          TimeDimension.Assign(DimensionObj);
          TimeDimension.ClearAll();
          TimeDimension.AddDimensionValue(ARange);
          result = ApplyFilter(TimeDimension);
          m_pLogger.Log(RCW_PCLogger.LogLevel.Info, "TLraCOM_Report.ApplyTimeFilter has finished.", "", -1);
        }
        catch (Exception E)
        {
          result = unchecked((int)0x80004005);
          m_pLogger.Log(RCW_PCLogger.LogLevel.Error, "TLraCOM_Report.ApplyTimeFilter cannot be performed, returns E_FAIL. Error description is " + E.Message, "", -1);
        }
        finally
        {
          // Also runs after the early returns above, freeing the copy whenever one was made.
          if (TimeDimension != null)
          {
            TimeDimension.Free();
          }
        }
      }

      return result;
    }
    int AnalysisServerCOM_TLB.ILra_Report.ApplyTimeFilter(int From, int To_)
    {
      return ApplyTimeFilter(From, To_);
    }

    /// <summary>
    /// Only sets up the logger; SetChart must supply the tab view before the chart members are
    /// used.
    /// </summary>
    public TLraCOM_Report()
    {
      m_pLogger = PCLoggerFactory.TPCLoggerSingleton.GetInstance(PCLoggerFactory.TPCLoggerSingleton.TPCLoggerEntity.entSDK, AnalysisServerCOM_IMP.Units.AnalysisServerCOM_IMP.PCLOGGER_FOLDER_NAME);
      m_pLogger.Log(RCW_PCLogger.LogLevel.Info, "TLraCOM_Report.Create has entered.", "", -1);
      m_pLogger.Log(RCW_PCLogger.LogLevel.Info, "TLraCOM_Report.Create has finished.", "", -1);
    }

    /// <summary>
    /// Frees the tab view and marks the report disposed. If freeing throws, the error is logged and
    /// rethrown before Disposed_ is set, so a later call tries again.
    /// </summary>
    public virtual void Dispose()
    {
      if (Disposed_)
      {
        return;
      }
      try
      {
        m_pLogger.Log(RCW_PCLogger.LogLevel.Info, "TLraCOM_Report.Destroy has entered.", "", -1);
        if (m_TabView != null)
        {
          m_TabView.Free();
        }

        m_pLogger.Log(RCW_PCLogger.LogLevel.Info, "TLraCOM_Report.Destroy has finished.", "", -1);
      }
      catch (Exception E)
      {
        m_pLogger.Log(RCW_PCLogger.LogLevel.Error, "TLraCOM_Report.Destroy cannot be performed. Error description is " + E.Message, "", -1);
        throw;
      }

      Disposed_ = true;
    }


    /// <summary>
    /// Same value that GetReportID returns; the setter is the only writer of m_ID in this class.
    /// </summary>
    [Browsable(false)]
    public int ID
    {
      get
      {
        int result = default;
        result = m_ID;
        return result;
      }

      set
      {
        m_ID = value;
      }
    }
    /// <summary>
    /// Supplies the tab view used by every chart member; the report then owns it, since Dispose
    /// frees it. A view set earlier is replaced here without being freed.
    /// </summary>
    public void SetChart(LRView.TLra_TabView TabView)
    {
      this.m_TabView = TabView;
    }
  }
} // AnalysisServerCOM_IMP
