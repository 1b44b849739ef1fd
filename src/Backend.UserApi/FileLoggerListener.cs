using System;
using System.IO;

namespace Backend.UserApi
{
	public class FileLoggerListener : BaseLoggerListener
	{
		private readonly string logFilePath;

		public FileLoggerListener(string path)
		{
			try
			{
				logFilePath = path;

				// A path with no directory part gives an empty or null directory, which makes
				// DirectoryInfo throw. That is caught, and the path is still kept, so later writes
				// go to the working directory.
				string logDirectory = Path.GetDirectoryName(path);

				var directoryInfo = new DirectoryInfo(logDirectory);

				if (!directoryInfo.Exists)
				{
					Directory.CreateDirectory(logDirectory);
				}
			}
			catch (Exception exception)
			{
				LogException(exception);
			}
		}

		public override void Trace(string message)
		{
			if (string.IsNullOrEmpty(logFilePath))
			{
				return;
			}

			try
			{
				File.AppendAllText(logFilePath, CreateDecoratedMessageNewLine("Trace", message));
			}
			catch (Exception exception)
			{
				LogException(exception);
			}
		}

		public override void Trace(string message, params object[] args)
		{
			if (string.IsNullOrEmpty(logFilePath))
			{
				return;
			}

			try
			{
				File.AppendAllText(logFilePath, CreateDecoratedMessageNewLine("Trace", message, args));
			}
			catch (Exception exception)
			{
				LogException(exception);
			}
		}

		public override void Fault(string message, params object[] args)
		{
			if (string.IsNullOrEmpty(logFilePath))
			{
				return;
			}

			try
			{
				File.AppendAllText(logFilePath, CreateDecoratedMessageNewLine("Fault", message, args));
			}
			catch (Exception exception)
			{
				LogException(exception);
			}
		}

		public override void Fault(string message, Exception exception)
		{
			if (string.IsNullOrEmpty(logFilePath))
			{
				return;
			}

			try
			{
				// The exception block goes after a " |" separator on the same entry and spans
				// several lines.
				File.AppendAllText(logFilePath, CreateDecoratedMessageNewLine("Fault", message + " |" + CreateDecoratedMessage(exception)));
			}
			catch (Exception ex)
			{
				LogException(ex);
			}
		}

		private static void LogException(Exception exception)
		{
		}
	}
}
