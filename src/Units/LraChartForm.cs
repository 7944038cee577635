using System.IO;
using Borland.Vcl;
using Chart;
using LraChart;
using LRView;
using MyIniFiles;

namespace LraChartForm
{
	using SysUtils = Borland.Vcl.Units.SysUtils;

	// The view of a graph in a chart; its look, the shown series and the notes are kept in a .cfg file.
	public class TLra_ChartForm : TLra_ChartView
	{
		public TLra_ChartForm(TLra_Chart ADocument)
		{
			m_Document = ADocument;
			ADocument.View = this;
			m_MainChart = new TChart { View3D = ADocument.View3D };
			m_MainChart.Title.Text.Add(ADocument.ChartTitle);
			Refresh();
		}

		// Writes the chart's look beside AGraphFile as .cfg; AAsTemplate: the look only, without the shown
		// series and the notes; AOverwrite: replace a .cfg that is there.
		public void SaveChartToCFGFile(string AGraphFile, bool AAsTemplate, bool AOverwrite)
		{
			string CfgFile = SysUtils.ChangeFileExt(AGraphFile, ".cfg");
			if (!AOverwrite && File.Exists(CfgFile))
				return;
			TMyMemIniFile Cfg = new TMyMemIniFile(CfgFile, false);
			Cfg.EraseSection("Chart");
			Cfg.WriteInteger("Chart", "Color", (int)m_MainChart.Color);
			Cfg.WriteInteger("Chart", "BackWall", (int)m_MainChart.BackWall.Color);
			Cfg.WriteInteger("Chart", "LeftWall", (int)m_MainChart.LeftWall.Color);
			Cfg.WriteInteger("Chart", "BottomWall", (int)m_MainChart.BottomWall.Color);
			Cfg.WriteBool("Chart", "View3D", m_MainChart.View3D);
			Cfg.WriteInteger("Chart", "Chart3DPercent", m_MainChart.Chart3DPercent);
			Cfg.WriteBool("Chart", "Legend", m_MainChart.Legend.Visible);
			if (!AAsTemplate)
			{
				Cfg.EraseSection("Series");
				for (int I = 0; I < m_MainChart.SeriesCount(); I++)
					Cfg.WriteBool("Series", m_MainChart.get_Series(I).Title, m_MainChart.get_Series(I).Active);
				Cfg.EraseSection("UserNotes");
				for (int I = 0; I < GetTabUserNotes().Count; I++)
					Cfg.WriteString("UserNotes", "Line" + I, GetTabUserNotes()[I]);
			}
			Cfg.UpdateFile();
		}

		// Reads what SaveChartToCFGFile wrote; AWithState: the shown series and the notes too.
		public void LoadChartFromCFGFile(string ACfgFile, bool AWithState)
		{
			TMyMemIniFile Cfg = new TMyMemIniFile(ACfgFile, false);
			m_MainChart.Color = (TColor)Cfg.ReadInteger("Chart", "Color", (int)m_MainChart.Color);
			m_MainChart.BackWall.Color = (TColor)Cfg.ReadInteger("Chart", "BackWall", (int)m_MainChart.BackWall.Color);
			m_MainChart.LeftWall.Color = (TColor)Cfg.ReadInteger("Chart", "LeftWall", (int)m_MainChart.LeftWall.Color);
			m_MainChart.BottomWall.Color = (TColor)Cfg.ReadInteger("Chart", "BottomWall", (int)m_MainChart.BottomWall.Color);
			m_MainChart.View3D = Cfg.ReadBool("Chart", "View3D", m_MainChart.View3D);
			m_MainChart.Chart3DPercent = Cfg.ReadInteger("Chart", "Chart3DPercent", m_MainChart.Chart3DPercent);
			m_MainChart.Legend.Visible = Cfg.ReadBool("Chart", "Legend", m_MainChart.Legend.Visible);
			if (!AWithState)
				return;
			for (int I = 0; I < m_MainChart.SeriesCount(); I++)
				m_MainChart.get_Series(I).Active = Cfg.ReadBool("Series", m_MainChart.get_Series(I).Title, true);
			TStringList Notes = new TStringList();
			for (int I = 0; Cfg.ReadString("UserNotes", "Line" + I, null) != null; I++)
				Notes.Add(Cfg.ReadString("UserNotes", "Line" + I, ""));
			SetTabUserNotes(Notes);
		}
	}
}

namespace LraChartForm.Units
{
	public sealed class LraChartForm { }
}
