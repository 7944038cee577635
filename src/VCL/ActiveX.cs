/*
 * Holds no members beyond its static constructor, which runs the initialisers of four units in a
 * fixed order and then an empty hook.
 */
using System.Runtime.CompilerServices;
using Borland.Delphi;
namespace Borland.Vcl.Units
{
	internal sealed class ActiveX
	{
		static ActiveX()
		{
			RuntimeHelpers.RunClassConstructor(typeof(Borland.Delphi.Units.System).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Messages).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Windows).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Types).TypeHandle);
			ThisClassStaticConstructor();
		}

		internal static void ThisClassStaticConstructor() 
		{
		}
	}
}
