/*
 * Three notification severities, Information, Warning and Error, valued 0 to 2.
 */
namespace WelvoTec.Foundation.Common;

public enum NotificationType
{
    Information,
    Warning,
    Error
}
