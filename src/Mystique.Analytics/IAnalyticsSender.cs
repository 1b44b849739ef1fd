/*
 * Contract for reporting events and screen views, each offered as an awaitable method and as a
 * call that returns without waiting.
 */
using System.Threading.Tasks;

namespace Mystique.Analytics
{
    public interface IAnalyticsSender
    {
        Task TrackEventAsync (string category, string eventName, string label = null);
        void TrackEvent (string category, string eventName, string label = null);
        Task TrackScreenAsync (string name);
        void TrackScreen (string name);
    }
}
