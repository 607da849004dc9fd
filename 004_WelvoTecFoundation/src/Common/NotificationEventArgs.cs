/*
 * Carries a notification message and its type for an event; a null message throws at construction.
 */
namespace WelvoTec.Foundation.Common;

public class NotificationEventArgs : EventArgs
{
    public NotificationEventArgs(string message, NotificationType type)
    {
        Message = message ?? throw new ArgumentNullException(nameof(message));
        Type = type;
    }

    public string Message { get; }
    public NotificationType Type { get; }
}
