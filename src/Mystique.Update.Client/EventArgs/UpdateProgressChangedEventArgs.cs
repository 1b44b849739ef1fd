/*
 * Carries the progress percentage reported by the updater to UpdateProgressChanged subscribers.
 */
namespace Mystique.Update.Client.EventArgs
{
	using System;

	public class UpdateProgressChangedEventArgs : EventArgs
	{
		public UpdateProgressChangedEventArgs(int percentage)
		{
			this.Percentage = percentage;
		}

		public int Percentage { get; }
	}
}
