/*
 * Lets a derived service find the name it was installed under by asking WMI for the service whose
 * process ID matches this process. The result is cached after the first read.
 */
using System.Diagnostics;
using System.Management;
using System.ServiceProcess;

namespace Mystique.Update.Service;

public abstract class BetterService : ServiceBase
{
	private string realName;

	protected string RealName => realName ?? (realName = GetRealName());

	private static string GetRealName()
	{
		try
		{
			int processId = Process.GetCurrentProcess().Id;
			using ManagementObjectSearcher managementObjectSearcher = new ManagementObjectSearcher("SELECT * FROM Win32_Service where ProcessId = " + processId);
			foreach (ManagementObject managementObject in managementObjectSearcher.Get())
			{
				// The first matching service wins.
				return managementObject["Name"].ToString();
			}
		}
		catch
		{
		}
		// The result is empty, not null, so a failed lookup is also cached by RealName and not
		// retried.
		return string.Empty;
	}
}
