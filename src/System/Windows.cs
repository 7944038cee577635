/*
 * Provides Win32-style file helpers on top of System.IO; a static constructor initialises two
 * dependency units before its empty hook.
 */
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

		/// <summary>
		/// Any exception yields false; File.Delete does not throw for a missing file, so that case
		/// returns true.
		/// </summary>
		internal static bool DeleteFile(string lpFileName)
		{
			try { System.IO.File.Delete(lpFileName); return true; }
			catch (System.Exception) { return false; }
		}

		/// <summary>
		/// Returns 1 or 0 like a Win32 BOOL; overwrite is the inverse of bFailIfExists, so passing
		/// true makes an existing target throw and yields 0.
		/// </summary>
		internal static int CopyFile(string lpExistingFileName, string lpNewFileName, bool bFailIfExists)
		{
			try { System.IO.File.Copy(lpExistingFileName, lpNewFileName, !bFailIfExists); return 1; }
			catch (System.Exception) { return 0; }
		}
	}
}
