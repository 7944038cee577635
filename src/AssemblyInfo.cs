using System.Runtime.CompilerServices;
using Borland.Delphi;
namespace AnalysisServerCOM.Units
{
	public sealed class AssemblyInfo
	{
		static AssemblyInfo()
		{
			RuntimeHelpers.RunClassConstructor(typeof(Borland.Delphi.Units.System).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(AssemblyInfoConstants.Units.AssemblyInfoConstants).TypeHandle);
			ThisClassStaticConstructor();
		}

		public const string KEY_FILE_NAME = "..\\..\\..\\..\\include\\LrAnalysis.snk";

		public static void ThisClassStaticConstructor() 
		{
		}
	}
}
