/*
 * Declares a Prism pub/sub event with no payload, used as a reconnect signal.
 */
using Prism.Events;

namespace Mystique.Infrastructure.Events
{
    public class ReconnectRequiredEvent : PubSubEvent
    {
    }
}
