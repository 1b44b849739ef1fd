namespace Mystique.Infrastructure.ErrorNotifications
{
    /// <summary>
    /// The kind of error that an ErrorNotificationEvent announces.
    /// </summary>
    public enum ErrorNotificationType
    {
        Unknown,
        NoInternetConnection,
        ConnectionFailed
    }
}
