/*
 * Names the three outcomes an online activation attempt can report.
 */
namespace WelvoTec.UI.Modules.Activation.Interfaces.Flows;

internal enum OnlineActivationResult
{
    Success,
    Denied,
    Error
}
