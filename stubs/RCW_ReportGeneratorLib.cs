// Stand-in for the report generator COM component (RCW_ReportGeneratorLib): a template processor. A
// template is a text file; each {{Name}} in it that names a registered instance processor is replaced by
// what that processor returns, and the result is written as the report.
using System.Collections.Generic;
using System.IO;
using System.Text.RegularExpressions;

namespace RCW_ReportGeneratorLib
{
	public interface IRG_InstProcessor
	{
		// Returns the content of the processor's placeholder; files it refers to go into ReportDir (a folder
		// path ending with a separator).
		string ProcessInstruction(string ReportDir);
	}

	public interface IRG_Facade
	{
		void RegisterPI(string Name, IRG_InstProcessor Processor);

		void GenerateReport(string TemplateFile, string ReportFile);
	}

	public class RG_FacadeClass : IRG_Facade
	{
		public readonly Dictionary<string, IRG_InstProcessor> Processors = new Dictionary<string, IRG_InstProcessor>();

		public void RegisterPI(string Name, IRG_InstProcessor Processor) => Processors[Name] = Processor;

		public void GenerateReport(string TemplateFile, string ReportFile)
		{
			string ReportDir = ReportFile.Substring(0, ReportFile.LastIndexOfAny(new[] { '\\', '/' }) + 1);
			File.WriteAllText(ReportFile, Regex.Replace(File.ReadAllText(TemplateFile), @"\{\{(\w+)\}\}",
				M => Processors.TryGetValue(M.Groups[1].Value, out IRG_InstProcessor Processor) ? Processor.ProcessInstruction(ReportDir) : M.Value));
		}
	}
}
