namespace WelvoTec.UI.Modules.Shell.Messages;

/// <summary>
/// Sent when the shell view begins closing, before its layout is saved.
/// </summary>
class ShellClosingMessage
{
}
