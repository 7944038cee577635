// Stand-in for the Borland VCL for .NET runtime units: SysUtils, FileCtrl and Variants as the server
// calls them, and the unit classes whose class constructors the server runs.
using System;
using System.Globalization;
using System.IO;
using System.Text.RegularExpressions;

namespace Borland.Vcl.Units
{
	public sealed class SysUtils
	{
		public static readonly string EmptyStr = "";

		public static char ListSeparator => CultureInfo.CurrentCulture.TextInfo.ListSeparator[0];

		public static string IntToStr(int Value) => Value.ToString(CultureInfo.InvariantCulture);

		public static int StrToInt(string S) => int.Parse(S.Trim(), NumberStyles.Integer, CultureInfo.InvariantCulture);

		/// <summary>
		/// A period is always written here, where Delphi's FloatToStr uses the locale's decimal
		/// separator.
		/// </summary>
		public static string FloatToStr(double Value) => Value.ToString(CultureInfo.InvariantCulture);

		public static string BoolToStr(bool B, bool UseBoolStrs) => UseBoolStrs ? (B ? "True" : "False") : (B ? "-1" : "0");

		public static int CompareStr(string S1, string S2) => string.CompareOrdinal(S1, S2);

		// Delphi's Format for the specifiers the server uses: %s, %d and %f, with an optional index ("%0:s") and %%.
		public static string Format(string Fmt, object[] Args)
		{
			int Next = 0;
			return Regex.Replace(Fmt, @"%(?:(\d+):)?([sdf%])", M =>
			{
				if (M.Groups[2].Value == "%")
					return "%";
				object Arg = Args[M.Groups[1].Success ? int.Parse(M.Groups[1].Value) : Next++];
				return M.Groups[2].Value == "f" ? Convert.ToDouble(Arg).ToString("F2", CultureInfo.InvariantCulture) : Convert.ToString(Arg, CultureInfo.InvariantCulture);
			});
		}

		public static void FreeAndNil(ref object Obj)
		{
			object Temp = Obj;
			Obj = null;
			(Temp as IDisposable)?.Dispose();
		}

		public static bool FileExists(string FileName) => File.Exists(FileName);

		public static bool DeleteFile(string FileName)
		{
			if (!File.Exists(FileName))
				return false;
			File.Delete(FileName);
			return true;
		}

		public static string ChangeFileExt(string FileName, string Extension)
		{
			int I = FileName.LastIndexOfAny(new[] { '.', '\\', '/', ':' });
			return (I < 0 || FileName[I] != '.' ? FileName : FileName.Substring(0, I)) + Extension;
		}

		public static string ExtractFilePath(string FileName) => FileName.Substring(0, FileName.LastIndexOfAny(new[] { '\\', '/', ':' }) + 1);

		public static string ExtractFileName(string FileName) => FileName.Substring(FileName.LastIndexOfAny(new[] { '\\', '/', ':' }) + 1);
	}

	public sealed class FileCtrl
	{
		public static bool DirectoryExists(string Name) => Directory.Exists(Name);
	}

	// Variants over .NET arrays: a variant array is a System.Array; varVariant (12) elements are objects.
	public sealed class Variants
	{
		public const int varVariant = 0x000C;
		public const int varArray = 0x2000;

		public static object VarArrayCreate(int[] Bounds, int VarType)
		{
			int[] Lengths = new int[Bounds.Length / 2], LowBounds = new int[Bounds.Length / 2];
			for (int I = 0; I < Lengths.Length; I++)
			{
				LowBounds[I] = Bounds[2 * I];
				Lengths[I] = Bounds[2 * I + 1] - Bounds[2 * I] + 1;
			}
			// Every VarType other than varVariant gives a double array here, where Delphi makes
			// elements of the type asked for.
			return Array.CreateInstance(VarType == varVariant ? typeof(object) : typeof(double), Lengths, LowBounds);
		}

		public static int VarArrayLowBound(object A, int Dim) => ((Array)A).GetLowerBound(Dim - 1);

		public static int VarArrayHighBound(object A, int Dim) => ((Array)A).GetUpperBound(Dim - 1);

		/// <summary>
		/// Only varArray or varVariant can give true here, while Delphi compares against any
		/// variant type.
		/// </summary>
		public static bool VarIsType(object V, int VarType) => VarType == (varArray | varVariant) && V is Array A && A.GetType().GetElementType() == typeof(object);
	}

	public sealed class Classes { }
	public sealed class ComObj { }
	public sealed class Controls { }
	public sealed class Graphics { }
	public sealed class IniFiles { }
	public sealed class Messages { }
	public sealed class SyncObjs { }
	public sealed class Types { }
}
