/*
 * Entry point. An -install or -uninstall switch registers or removes the service under the name
 * that follows the switch. Otherwise control passes to the service control manager, which runs
 * ServiceEntity.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ServiceProcess;

namespace Mystique.Update.Service;

internal class Program
{
	private const string SingleKeyPrefix = "-";

	private static void Main(string[] args)
	{
		// Keeps arguments that start with a dash and are more than dashes: "-install" is kept,
		// "--" is dropped.
		List<string> switches = (from x in args.Where(x => x.StartsWith(SingleKeyPrefix, StringComparison.OrdinalIgnoreCase))
			where !string.IsNullOrEmpty(x.Replace(SingleKeyPrefix, string.Empty))
			select x).ToList();
		// -install is checked first, so it wins when both switches are given.
		if (switches.Contains("-install", StringComparer.OrdinalIgnoreCase))
		{
			ServiceInstaller.InstallService<ServiceEntity>(StartParameters.ServiceName, grantPermissions: false);
		}
		else if (switches.Contains("-uninstall", StringComparer.OrdinalIgnoreCase))
		{
			ServiceInstaller.UninstallService<ServiceEntity>(StartParameters.ServiceName);
		}
		else
		{
			ServiceBase.Run(new ServiceBase[1]
			{
				new ServiceEntity()
			});
		}
	}
}
