// Stand-in for the Borland Delphi for .NET runtime (Borland.Delphi.dll): the TObject helpers, the
// metaclass, the attributes the Delphi compiler emits, WordBool, OleVariant access and the System unit.
using System;
using System.Reflection;

namespace Borland.Delphi
{
	public class TClass
	{
		protected RuntimeTypeHandle FInstanceTypeHandle;

		public TClass() { }

		internal TClass(Type AType) { FInstanceTypeHandle = AType.TypeHandle; }

		internal Type InstanceType => Type.GetTypeFromHandle(FInstanceTypeHandle);
	}

	public static class TObjectHelper
	{
		public static void Free(object Self)
		{
			(Self as IDisposable)?.Dispose();
		}

		public static TClass ClassType(object Self) => new TClass(Self.GetType());

		public static string ClassName(TClass Self) => Self.InstanceType.Name;

		public static bool ClassNameIs(TClass Self, string Name) => string.Equals(ClassName(Self), Name, StringComparison.OrdinalIgnoreCase);

		public static TClass ClassParent(TClass Self) => Self.InstanceType.BaseType == null ? null : new TClass(Self.InstanceType.BaseType);

		public static Type ClassInfo(TClass Self) => Self.InstanceType;

		public static bool InheritsFrom(TClass Self, TClass AClass) => AClass.InstanceType.IsAssignableFrom(Self.InstanceType);

		public static MemberInfo MethodAddress(TClass Self, string AName) => Self.InstanceType.GetMethod(AName, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static);

		public static string MethodName(TClass Self, MemberInfo ACode) => ACode != null && ACode.DeclaringType.IsAssignableFrom(Self.InstanceType) ? ACode.Name : "";

		public static object FieldAddress(object Self, string AName) => Self.GetType().GetField(AName, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance);

		// TObject.Dispatch finds no message method in these classes, so it ends in DefaultHandler, which does nothing.
		public static void Dispatch(object Self, ref object Message) { }
	}

	public struct WordBool
	{
		private short FValue;

		public static explicit operator WordBool(int Value) => new WordBool { FValue = (short)Value };

		public static implicit operator bool(WordBool Value) => Value.FValue != 0;
	}

	// OleVariant access as the Delphi compiler emits it: a variant is the .NET object itself.
	public static class OleVariantHelper
	{
		public static dynamic op_Implicit(object Value) => Value;

		public static object get_Items(object Value, int[] Indices) => ((Array)Value).GetValue(Indices);
	}

	[AttributeUsage(AttributeTargets.All, AllowMultiple = true)]
	public sealed class TUnitNameAttribute : Attribute
	{
		public TUnitNameAttribute(string UnitName) { }
	}

	[AttributeUsage(AttributeTargets.All)]
	public sealed class TMethodAttribute : Attribute
	{
		public TMethodAttribute(uint Kind) { }
	}

	[AttributeUsage(AttributeTargets.All)]
	public sealed class TAliasTypeAttribute : Attribute
	{
		public TAliasTypeAttribute(Type AliasType) { }
	}

	[AttributeUsage(AttributeTargets.All)]
	public sealed class IInterfaceAttribute : Attribute { }

	[AttributeUsage(AttributeTargets.All)]
	public sealed class OleVariantAttribute : Attribute { }

	[AttributeUsage(AttributeTargets.All)]
	public sealed class TResourceKeyStringAttribute : Attribute { }
}

namespace Borland.Delphi.Units
{
	public sealed class System
	{
		/// <summary>
		/// In this stub MkDir calls Directory.CreateDirectory, which also makes missing parent
		/// folders and does nothing when the folder already exists, unlike Delphi's MkDir, which
		/// raises an I/O error in both cases.
		/// </summary>
		public static void MkDir(string S)
		{
			global::System.IO.Directory.CreateDirectory(S);
		}
	}
}
