using System;
using System.Globalization;
using System.Text;

namespace Backend.UserApi
{
	public abstract class BaseLoggerListener
	{
		public abstract void Trace(string message);
		public abstract void Trace(string message, params object[] args);
		public abstract void Fault(string message, params object[] args);
		public abstract void Fault(string message, Exception exception);

		protected static string CreateDecoratedMessage(string messageType, string message, params  object[] args)
		{
			Check.NotNull(args, "args");
			string prefix = GetLogPrefixString(messageType);
			// Formatting is applied only when args are given, so a message with literal braces and
			// no args is logged as is. With args, stray braces throw a FormatException.
			string postfix = (args.Length > 0) ? string.Format(CultureInfo.InvariantCulture, message, args) : message;
			return prefix + " " + postfix;
		}

		protected static string CreateDecoratedMessageNewLine(string messageType, string message, params object[] args)
		{
			return CreateDecoratedMessage(messageType, message, args) + Environment.NewLine;
		}

		protected static string CreateDecoratedMessage(Exception exception)
		{
			Check.NotNull(exception, "exception");
			var sb = new StringBuilder(string.Format(CultureInfo.CurrentCulture, "Exception: {0}{1}", Environment.NewLine, exception));
			Exception innerException = exception.InnerException;
			while(innerException != null)
			{
				// Each inner exception is appended on its own, although exception.ToString() above
				// already includes the inner chain, so inner details can appear twice.
				sb.Append(string.Format(CultureInfo.CurrentCulture, "{0} Inner Exception: {1}{2}", Environment.NewLine, Environment.NewLine, innerException));
				innerException = innerException.InnerException;
			}

			return sb.ToString();
		}

		private static string GetLogPrefixString(string logMessageType)
		{
			// The timestamp carries no year and uses local time.
			return "[" + DateTime.Now.ToString("MM/dd HH:mm:ss", CultureInfo.InvariantCulture) + "]" + " [" + logMessageType + "]";
		}
	}
}
