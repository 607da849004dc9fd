namespace WelvoTec.UI.Modules.Shell.Messages;

/// <summary>
/// Carries no data; the type itself is the signal.
/// </summary>
class ShellOpenedMessage
{
}
