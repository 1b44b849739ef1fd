/*
 * Event data carrying the raw text the pipe server read from one client connection.
 */
namespace Mystique.Update.Service.EventArgs;

internal class DataReceivedEventArgs : System.EventArgs
{
	internal string Data { get; }

	internal DataReceivedEventArgs(string data)
	{
		Data = data;
	}
}
