using System;
using LraChartData;
using LRTypes;
using MyIniFiles;

namespace LraChart
{
	public class TLra_Document
	{
		public string ChartTitle = "";
		public string Description = "";
	}

	public class TLra_ChartTemplate : TLra_Document
	{
		public bool View3D;
	}

	// A graph: its title, description, kind and data. Graph files are ini files:
	// [BasicInfo] Title, Description, View3D; [Graph Definitions] ChartType, ChartFile and the data's definition.
	public class TLra_Chart : TLra_ChartTemplate
	{
		private readonly TLra_ChartType m_ChartType;
		private readonly TLra_ChartData m_ChartData;
		public bool Saved;
		public string ChartFileName = "";
		// The view that shows the graph.
		public LRView.TLra_TabView View;

		public TLra_Chart(TLra_ChartType AChartType, TLra_ChartData AChartData)
		{
			m_ChartType = AChartType;
			m_ChartData = AChartData;
		}

		public TLra_ChartData GetChartDataObject() => m_ChartData;

		public TLra_ChartType GetChartType() => m_ChartType;

		/// <summary>
		/// Colours start at palette index 0.
		/// </summary>
		public void CopyColumnsToSeriesInfos() => m_ChartData.CopyColumnsToSeriesInfos(0);

		// Brings the legend tables up to date with the series.
		public void AdjustTables()
		{
			foreach (LraSeries.TLra_SeriesInfo Info in m_ChartData.SeriesInfoArray)
				Info.CreateLegendMatrix();
		}

		/// <summary>
		/// A missing ChartType means ctSingleGraph; Enum.Parse throws on a name the enum lacks.
		/// ChartFile is read only with ALoadSettings, so a template's graph gets an empty
		/// ChartFileName.
		/// </summary>
		public static TLra_Chart ReadFromFile(TMyMemIniFile AIni, LraResult.TLra_Result[] AResults, bool ALoadSettings) =>
			new TLra_Chart((TLra_ChartType)Enum.Parse(typeof(TLra_ChartType), AIni.ReadString("Graph Definitions", "ChartType", "ctSingleGraph")),
				TLra_ChartData.ReadFromFile(AIni, "", AResults, ALoadSettings))
			{
				ChartTitle = AIni.ReadString("BasicInfo", "Title", ""),
				Description = AIni.ReadString("BasicInfo", "Description", ""),
				View3D = AIni.ReadBool("BasicInfo", "View3D", false),
				ChartFileName = ALoadSettings ? AIni.ReadString("Graph Definitions", "ChartFile", "") : ""
			};

		// ASaveData: the definition of the data too, not only the graph's own settings.
		public void SaveToFile(TMyMemIniFile AIni, bool ASaveData)
		{
			// The same sections and keys that ReadFromFile reads. ChartFile is always written,
			// even when empty.
			AIni.WriteString("BasicInfo", "Title", ChartTitle);
			AIni.WriteString("BasicInfo", "Description", Description);
			AIni.WriteBool("BasicInfo", "View3D", View3D);
			AIni.WriteString("Graph Definitions", "ChartType", m_ChartType.ToString());
			AIni.WriteString("Graph Definitions", "ChartFile", ChartFileName);
			if (ASaveData)
				m_ChartData.SaveToFile(AIni, "");
		}
	}
}

namespace LraChart.Units
{
	public sealed class LraChart { }
}
