using System.Runtime.CompilerServices;
using Borland.Delphi;
namespace Borland.Vcl.Units
{
	internal sealed class Windows
	{
		static Windows()
		{
			RuntimeHelpers.RunClassConstructor(typeof(Borland.Delphi.Units.System).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Types).TypeHandle);
			ThisClassStaticConstructor();
		}

		internal static void ThisClassStaticConstructor() 
		{
		}
	}
}
