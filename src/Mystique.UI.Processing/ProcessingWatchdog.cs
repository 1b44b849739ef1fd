using System;

namespace Mystique.UI.Processing
{
    /// <summary>
    /// Carries whether the processing animation should play or stop.
    /// </summary>
    public class ProcessingEventArgs : EventArgs
    {
        public ProcessingEventArgs(bool playback)
        {
            Playback = playback;
        }

        public bool Playback { get; }
    }

    public static class ProcessingWatchdog
    {
        /// <summary>
        /// Raised with a null sender each time processing starts or stops. What spins it lives
        /// outside this part, so MakeSpin is public.
        /// </summary>
        public static event EventHandler<ProcessingEventArgs> Spin;

        public static void MakeSpin(bool playback)
        {
            Spin?.Invoke(null, new ProcessingEventArgs(playback));
        }
    }
}
