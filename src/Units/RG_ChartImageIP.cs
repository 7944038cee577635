/*
 * Saves each graph as RichReport_Graph<i>.png in the report folder and returns an img tag that
 * points at that file by a relative path.
 */
using System.Drawing.Imaging;
using RG_AnalysisInterfaces;

namespace RG_ChartImageIP
{
	// The pictures of the graphs, written into the report's folder.
	public class TRG_ChartImageIP : TRG_AnalysisIP
	{
		public override string ProcessInstruction(string AReportDir) =>
			ForEachChart((C, I) =>
			{
				JPEGWorkarounds.TTypedImage Image = C.View.GetImgAsPNG(-1, -1);
				// AReportDir must end with a separator, because the file name is appended to it
				// directly.
				Image.SaveToFile(AReportDir + "RichReport_Graph" + I + ".png", ImageFormat.Png);
				Image.Free();
				return "<img src=\"RichReport_Graph" + I + ".png\" alt=\"\">\n";
			});
	}
}

namespace RG_ChartImageIP.Units
{
	public sealed class RG_ChartImageIP { }
}
