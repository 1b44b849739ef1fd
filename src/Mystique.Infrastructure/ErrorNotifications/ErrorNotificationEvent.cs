/*
 * Declares a Prism pub/sub event whose payload is an ErrorNotificationType.
 */
using Prism.Events;

namespace Mystique.Infrastructure.ErrorNotifications
{
    public class ErrorNotificationEvent : PubSubEvent<ErrorNotificationType>
    {
    }
}
