using System;

namespace Backend.UserApi
{
	public class ConsoleLoggerListener : BaseLoggerListener
	{
		public override void Trace(string message)
		{
		}

		public override void Trace(string message, params object[] args)
		{
		}

		public override void Fault(string message, params object[] args)
		{
		}

		public override void Fault(string message, Exception exception)
		{
		}
	}
}
