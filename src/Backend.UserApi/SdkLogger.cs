using System;
using System.Collections.Generic;
using System.Linq;

namespace Backend.UserApi
{
	public static class SdkLogger
	{
		private static readonly List<BaseLoggerListener> LoggerListeners = new List<BaseLoggerListener>();

		public static bool IsEnabled
		{
			get { return LoggerListeners.Any(); }
		}

		public static void AddHandler(BaseLoggerListener baseLoggerListener)
		{
			LoggerListeners.Add(baseLoggerListener);
		}

		public static void RemoveAllHandlers<T>() where T : BaseLoggerListener
		{
			// Matching uses the exact type, so listeners of derived types are kept.
			LoggerListeners.RemoveAll(x => x.GetType() == typeof(T));
		}

		public static void Trace(string message)
		{
			WriteLogMessage(listener => listener.Trace(message));
		}

		public static void Trace(params string[] parts)
		{
			// The parts are joined and passed as a plain message, so braces in them are never
			// treated as format items.
			string message = string.Concat(parts);
			WriteLogMessage(listener => listener.Trace(message));
		}

		public static void Trace(string message, params object[] args)
		{
			WriteLogMessage(listener => listener.Trace(message, args));
		}

		public static void Error(string message, params object[] args)
		{
			WriteLogMessage(listener => listener.Fault(message, args));
		}

		public static void Error(string message, Exception exception)
		{
			WriteLogMessage(listener => listener.Fault(message, exception));
		}

		private static void WriteLogMessage(Action<BaseLoggerListener> logAction)
		{
			if (!IsEnabled)
			{
				return;
			}

			// The list is static and unguarded, so adding or removing handlers while a message is
			// being written throws from the enumerator.
			foreach (BaseLoggerListener listener in LoggerListeners)
			{
				logAction.Invoke(listener);
			}
		}
	}
}
