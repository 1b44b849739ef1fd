/*
 * Event data carrying a whole download percentage, which the updater computes and the pipe server
 * forwards to the application.
 */
namespace Mystique.Update.Service.EventArgs;

internal class UpdateProgressChangedEventArgs : System.EventArgs
{
	internal int Percentage { get; }

	internal UpdateProgressChangedEventArgs(int percentage)
	{
		Percentage = percentage;
	}
}
