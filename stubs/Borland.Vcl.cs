// Stand-in for the Borland VCL for .NET runtime (Borland.Vcl.dll): the Classes, Graphics, Types and
// SyncObjs types that the server uses, and the HRESULT attribute.
using System;
using System.Collections.Generic;
using System.Threading;

namespace Borland.Vcl
{
	[AttributeUsage(AttributeTargets.All)]
	public sealed class HRESULTAttribute : Attribute { }

	// A colour as $00BBGGRR.
	public enum TColor { }

	public struct TRect
	{
		public int Left, Top, Right, Bottom;
	}

	public class TList
	{
		private readonly List<object> FItems = new List<object>();

		public int Count => FItems.Count;

		public object this[int Index] => FItems[Index];

		public int Add(object Item)
		{
			FItems.Add(Item);
			return FItems.Count - 1;
		}

		public void Delete(int Index) => FItems.RemoveAt(Index);
	}

	public class TStrings
	{
		private readonly List<string> FLines = new List<string>();

		public int Count => FLines.Count;

		public string this[int Index] => FLines[Index];

		public void Add(string S) => FLines.Add(S);

		public void Append(string S) => FLines.Add(S);

		public void Clear() => FLines.Clear();

		// As in Delphi, every line ends with CRLF when read; lines are split on CRLF, CR or LF when set.
		public string Text
		{
			get { return string.Concat(FLines.ConvertAll(S => S + "\r\n")); }
			set
			{
				FLines.Clear();
				if (string.IsNullOrEmpty(value))
					return;
				FLines.AddRange(value.Replace("\r\n", "\n").Replace('\r', '\n').Split('\n'));
				if (value.EndsWith("\n") || value.EndsWith("\r"))
					FLines.RemoveAt(FLines.Count - 1);
			}
		}
	}

	public class TStringList : TStrings { }

	public class TBitmap : IDisposable
	{
		public System.Drawing.Bitmap Bitmap;

		public void Dispose() => Bitmap?.Dispose();

		public void Free() => Dispose();
	}

	public enum TWaitResult { wrSignaled, wrTimeout, wrAbandoned, wrError }

	public class TEvent : IDisposable
	{
		private readonly EventWaitHandle FHandle;

		public TEvent(IntPtr EventAttributes, bool ManualReset, bool InitialState, string Name, bool UseCOMWait)
		{
			FHandle = new EventWaitHandle(InitialState, ManualReset ? EventResetMode.ManualReset : EventResetMode.AutoReset);
		}

		public void ResetEvent() => FHandle.Reset();

		public void SetEvent() => FHandle.Set();

		public TWaitResult WaitFor(int Timeout) => FHandle.WaitOne(Timeout) ? TWaitResult.wrSignaled : TWaitResult.wrTimeout;

		public void Dispose() => FHandle.Close();

		public void Free() => Dispose();
	}
}
