/*
 * The two activation choices: a trial or a license key.
 */
namespace WelvoTec.UI.Modules.Activation.Interfaces;

internal enum ActivationMode
{
    Trial,
    LicenseKey
}
