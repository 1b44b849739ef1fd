/*
 * Installer found through RunInstaller that registers the executable as an automatically started
 * service running as LocalSystem. Before installing, it rewrites the service's command line so the
 * installed service later starts with the same two pipe names this installing process was given.
 * Both child installers are built in the constructor and disposed with this one.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Configuration.Install;
using System.ServiceProcess;
using System.Text;

namespace Mystique.Update.Service;

/// <inheritdoc />
[RunInstaller(true)]
public class ComponentInstaller : Installer
{
	private System.ServiceProcess.ServiceInstaller serviceInstaller;

	private ServiceProcessInstaller serviceProcessInstaller;

	/// <summary> Initializes a new instance of the <see cref="T:Mystique.Update.Service.ComponentInstaller" /> class. </summary>
	public ComponentInstaller()
	{
		InitializeComponents();
	}

	protected override void Dispose(bool disposing)
	{
		base.Dispose(disposing);
		serviceInstaller.Dispose();
		serviceProcessInstaller.Dispose();
	}

	/// <inheritdoc />
	protected override void OnBeforeInstall(IDictionary savedState)
	{
		StringBuilder stringBuilder = new StringBuilder((string)Context.Parameters["assemblypath"]);
		// Quote the path unless it is already quoted, so a path with spaces survives once
		// arguments follow. For example, C:\Program Files\U.exe becomes "C:\Program Files\U.exe"
		// -pipeServerName A -applicationPipeServerName B.
		if (!stringBuilder[0].Equals('"'))
		{
			stringBuilder.Insert(0, "\"");
			stringBuilder.Append("\"");
		}
		// The pipe names come from this process's own command line through StartParameters. A
		// missing name concatenates as empty text.
		stringBuilder.Append(" -pipeServerName " + StartParameters.PipeServerName + " -applicationPipeServerName " + StartParameters.ApplicationPipeServerName);
		Context.Parameters["assemblypath"] = stringBuilder.ToString();
		base.OnBeforeInstall(savedState);
	}

	private void InitializeComponents()
	{
		// ServiceInstaller.ServiceName is set by InstallService or UninstallService before these
		// installers run, so it holds the name passed on the command line.
		serviceInstaller = new System.ServiceProcess.ServiceInstaller
		{
			ServiceName = ServiceInstaller.ServiceName,
			StartType = ServiceStartMode.Automatic
		};
		serviceProcessInstaller = new ServiceProcessInstaller
		{
			Account = ServiceAccount.LocalSystem,
			Password = null,
			Username = null
		};
		Installers.AddRange(new Installer[2] { serviceInstaller, serviceProcessInstaller });
	}
}
