/*
 * Declares the client-side update contract: set the application and pipe names first, then start
 * listening and request installs, while progress, download results and the start and finish of an
 * install arrive through the five events. IsVersionHigher compares two version strings.
 */
namespace Mystique.Update.Client
{
	using System;
	using System.Diagnostics.CodeAnalysis;
	using System.Threading.Tasks;
	using EventArgs;

	[SuppressMessage("Major Code Smell", "S4039:Interface methods should be callable by derived types", Justification = "Really not required")]
	public interface IUpdateService
	{
		event EventHandler<UpdateProgressChangedEventArgs> UpdateProgressChanged;

		event EventHandler DownloadCompleted;

		event EventHandler DownloadFailed;

		event EventHandler UpdateStarted;

		event EventHandler UpdateFinished;

		void InitUpdateServiceProperties(string applicationName, string updateServiceName, string updateServiceListenerName);

		void StartUpdateServiceListener();

		bool IsVersionHigher(string oldVersionString, string currentVersionString);

		Task InstallUpdate(string currentVersion, Uri downloadUrl);
	}
}
