/*
 * Installs or removes the service by running the installers in the assembly that holds the given
 * service type. The service controller is asked first whether a service of that name exists, so
 * each operation is skipped when it has nothing to do. The name is stored in a static property
 * before any installer runs, because ComponentInstaller reads it to name the service.
 */
using System;
using System.Collections;
using System.Configuration.Install;
using System.Diagnostics;
using System.ServiceProcess;

namespace Mystique.Update.Service;

public static class ServiceInstaller
{
	public static string ServiceName { get; private set; }

	public static void InstallService<T>(string serviceName, bool grantPermissions) where T : ServiceBase
	{
		using AssemblyInstaller assemblyInstaller = new AssemblyInstaller(typeof(T).Assembly, null)
		{
			UseNewContext = true
		};
		ServiceName = serviceName;
		// Installing an existing service does nothing, so the command can be repeated.
		if (IsInstalled())
		{
			return;
		}
		Hashtable savedState = new Hashtable();
		try
		{
			// Install and Commit share one saved-state table. On any failure, Rollback undoes what
			// Install recorded there, and the error is rethrown.
			assemblyInstaller.Install(savedState);
			assemblyInstaller.Commit(savedState);
			if (grantPermissions)
			{
				GrantServicePermissions(ServiceName);
			}
		}
		catch (System.Exception)
		{
			assemblyInstaller.Rollback(savedState);
			throw;
		}
	}

	public static void UninstallService<T>(string serviceName)
	{
		using AssemblyInstaller assemblyInstaller = new AssemblyInstaller(typeof(T).Assembly, null)
		{
			UseNewContext = true
		};
		ServiceName = serviceName;
		if (!IsInstalled())
		{
			return;
		}
		// The service is stopped before removal; the wait is capped at 10 seconds and throws if
		// that is exceeded.
		StopService();
		Hashtable savedState = new Hashtable();
		assemblyInstaller.Uninstall(savedState);
	}

	private static bool IsInstalled()
	{
		using ServiceController serviceController = new ServiceController(ServiceName);
		try
		{
			// Reading Status throws InvalidOperationException when no service of that name exists;
			// this read is the existence test.
			_ = serviceController.Status;
		}
		catch (InvalidOperationException)
		{
			return false;
		}
		return true;
	}

	private static void StopService()
	{
		if (!IsInstalled())
		{
			return;
		}
		using ServiceController serviceController = new ServiceController(ServiceName);
		if (serviceController.Status != ServiceControllerStatus.Stopped)
		{
			serviceController.Stop();
			serviceController.WaitForStatus(ServiceControllerStatus.Stopped, TimeSpan.FromSeconds(10.0));
		}
	}

	private static void GrantServicePermissions(string serviceName)
	{
		ProcessStartInfo startInfo = new ProcessStartInfo
		{
			FileName = "sc",
			Arguments = "sdset \"" + serviceName?.Replace("\"", string.Empty) + "\"",
			UseShellExecute = true,
			Verb = "runas",
			WindowStyle = ProcessWindowStyle.Hidden,
			CreateNoWindow = true
		};
		Process.Start(startInfo)?.WaitForExit();
	}
}
