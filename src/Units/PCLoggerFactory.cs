/*
 * Keeps one logger per folder name in a static, locked dictionary, so calls to GetInstance with
 * the same folder share one file. The entity argument plays no part in choosing the instance. Log
 * builds a line from the local time, the level, an optional module and line, and the message. It
 * appends that line under a lock held on the instance.
 */
using System;
using System.Collections.Generic;
using System.IO;
using RCW_PCLogger;

namespace PCLoggerFactory
{
	// One logger per folder name; it appends timestamped lines to <temp>\<folder>\<folder>.log.
	public class TPCLoggerSingleton
	{
		public enum TPCLoggerEntity { entSDK }

		private static readonly Dictionary<string, TPCLoggerSingleton> m_Instances = new Dictionary<string, TPCLoggerSingleton>();
		private readonly string m_LogFile;

		private TPCLoggerSingleton(string AFolderName)
		{
			// The folder is created on first use, and CreateDirectory does nothing when it already
			// exists.
			string Dir = Path.Combine(Path.GetTempPath(), AFolderName);
			Directory.CreateDirectory(Dir);
			m_LogFile = Path.Combine(Dir, AFolderName + ".log");
		}

		public static TPCLoggerSingleton GetInstance(TPCLoggerEntity AEntity, string AFolderName)
		{
			lock (m_Instances)
			{
				if (!m_Instances.TryGetValue(AFolderName, out TPCLoggerSingleton Result))
					m_Instances[AFolderName] = Result = new TPCLoggerSingleton(AFolderName);
				return Result;
			}
		}

		public void Log(LogLevel ALevel, string AMessage, string AModule = "", int ALine = -1)
		{
			string Where = (AModule != "" ? " " + AModule : "") + (ALine >= 0 ? ":" + ALine : "");
			lock (this)
				File.AppendAllText(m_LogFile, $"{DateTime.Now:yyyy-MM-dd HH:mm:ss.fff} {ALevel}{Where} {AMessage}{Environment.NewLine}");
		}

		/// <summary>
		/// The exception's ToString text, which includes its stack trace, is appended after the
		/// message.
		/// </summary>
		public void Log(LogLevel ALevel, string AMessage, Exception AException) => Log(ALevel, AMessage + " " + AException);
	}
}

namespace PCLoggerFactory.Units
{
	public sealed class PCLoggerFactory { }
}
