/*
 * Reads named values from the process command line once, in the static constructor. Each value is
 * the argument right after its case-insensitive key, or null when the key is missing or comes
 * last.
 */
using System;
using System.Linq;

namespace Mystique.Update.Service;

internal static class StartParameters
{
	private const string ArgumentKeyPrefix = "-";

	public static string PipeServerName => PipeServerNameInternal;

	public static string ApplicationPipeServerName => ApplicationPipeServerNameInternal;

	public static string ServiceName => ServiceNameInternal;

	private static string PipeServerNameInternal { get; }

	private static string ApplicationPipeServerNameInternal { get; }

	private static string ServiceNameInternal { get; }

	static StartParameters()
	{
		// For the arguments U.exe -pipeServerName A -applicationPipeServerName B, this yields A
		// and B.
		PipeServerNameInternal = Environment.GetCommandLineArgs().SkipWhile(x => !x.Equals("-pipeServerName", StringComparison.OrdinalIgnoreCase)).Skip(1)
			.FirstOrDefault();
		ApplicationPipeServerNameInternal = Environment.GetCommandLineArgs().SkipWhile(x => !x.Equals("-applicationPipeServerName", StringComparison.OrdinalIgnoreCase)).Skip(1)
			.FirstOrDefault();
		ServiceNameInternal = GetServiceName();
	}

	private static string GetServiceName()
	{
		string[] commandLineArgs = Environment.GetCommandLineArgs();
		// The service name follows -install, or failing that -uninstall. It is null when neither
		// is present, as in the service's own start-up, whose installed command line carries only
		// the pipe names.
		string serviceName = commandLineArgs.SkipWhile(x => !x.Equals("-install", StringComparison.OrdinalIgnoreCase)).Skip(1)
			.FirstOrDefault();
		if (string.IsNullOrEmpty(serviceName))
		{
			serviceName = commandLineArgs.SkipWhile(x => !x.Equals("-uninstall", StringComparison.OrdinalIgnoreCase)).Skip(1).FirstOrDefault();
		}
		return serviceName;
	}
}
