using System;

namespace Mystique.Infrastructure.DeepLink
{
    public interface IDeepLinkListener : IDisposable
    {
        event EventHandler<DeepLinkEventArgs>? DeepLinkArrived;

        void Initialize(string deepLinkPipeName);

        bool StartListener();

        void StopListener();
    }

    /// <summary>
    /// Carries the deep link that the listener received.
    /// </summary>
    public class DeepLinkEventArgs : EventArgs
    {
        public DeepLinkEventArgs(string link)
        {
            Link = link;
        }

        public string Link { get; }
    }
}
