/*
 * Downloads an MSI from a URL into a per-application folder under ProgramData and reports progress
 * in whole percents. When the download finishes, it checks the file's signature and then runs
 * msiexec on it. The single instance is reached through Instance, and PipeServer subscribes to its
 * events to relay them. The file name lives in one field that the completion handler reads, so a
 * second download started before the first ends changes which file is checked and installed.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Threading.Tasks;
using Mystique.Update.Service.EventArgs;

namespace Mystique.Update.Service;

internal class Updater
{
	private static Updater updater;

	private int oldPercentage;

	private string fileName;

	internal static Updater Instance => updater ?? (updater = new Updater());

	internal event EventHandler<UpdateProgressChangedEventArgs> UpdateProgressChanged;

	internal event EventHandler DownloadCompleted;

	internal event EventHandler DownloadFailed;

	internal event EventHandler UpdateStarted;

	private Updater()
	{
	}

	internal void InstallUpdate(string applicationName, string currentVersion, Uri downloadUrl)
	{
		Download(applicationName, currentVersion, downloadUrl);
	}

	private void Download(string applicationName, string currentVersion, Uri downloadUrl)
	{
		using WebClient webClient = new WebClient();
		// For example, application Foo with version 1.2 gives ProgramData\Foo\Foo_1.2.msi.
		fileName = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), applicationName, applicationName + "_" + currentVersion + ".msi");
		if (!Directory.Exists(fileName))
		{
			string directoryName = Path.GetDirectoryName(fileName);
			if (directoryName != null)
			{
				Directory.CreateDirectory(directoryName);
			}
		}
		webClient.DownloadProgressChanged += WebClientOnDownloadProgressChanged;
		webClient.DownloadFileCompleted += WebClientOnDownloadFileCompleted;
		try
		{
			// This call returns at once. Only errors thrown while starting reach the catch; later
			// network errors arrive in DownloadFileCompleted.
			webClient.DownloadFileAsync(downloadUrl, fileName);
		}
		catch (System.Exception)
		{
			this.DownloadFailed?.Invoke(this, System.EventArgs.Empty);
		}
	}

	private async void Update()
	{
		// Waits one second after DownloadCompleted before raising UpdateStarted and launching
		// msiexec.
		await Task.Delay(1000).ConfigureAwait(continueOnCapturedContext: false);
		this.UpdateStarted?.Invoke(this, System.EventArgs.Empty);
		Process.Start(new ProcessStartInfo(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.System), "msiexec.exe"))
		{
			// The path is quoted so spaces survive; /i installs the package.
			Arguments = "/i \"" + fileName + "\"",
			UseShellExecute = false
		});
	}

	private void WebClientOnDownloadFileCompleted(object sender, AsyncCompletedEventArgs e)
	{
		// An error, a cancellation or a failed publisher signature check all end as
		// DownloadFailed, and nothing is installed.
		if (e.Error != null || e.Cancelled || !InstallerSignature.IsFromServicePublisher(fileName))
		{
			this.DownloadFailed?.Invoke(this, System.EventArgs.Empty);
			return;
		}
		this.DownloadCompleted?.Invoke(this, System.EventArgs.Empty);
		Update();
	}

	private void WebClientOnDownloadProgressChanged(object sender, DownloadProgressChangedEventArgs e)
	{
		// A total of -1, meaning the size is unknown, or of zero yields no percentage and avoids
		// division by zero.
		if (e.TotalBytesToReceive <= 0)
		{
			return;
		}
		// For example, 512 of 2048 bytes gives 25; Convert.ToInt32 rounds to the nearest integer,
		// ties to even.
		int percentage = Convert.ToInt32((double)e.BytesReceived / e.TotalBytesToReceive * 100.0);
		// Only a changed whole percent is raised, so listeners get at most one event per percent
		// step.
		if (oldPercentage != percentage)
		{
			oldPercentage = percentage;
			this.UpdateProgressChanged?.Invoke(this, new UpdateProgressChangedEventArgs(percentage));
		}
	}
}
