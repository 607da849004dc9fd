/*
 * Lists the two modes in which a token check in IActivationValidationFlow can run.
 */
namespace WelvoTec.UI.Modules.Activation.Interfaces.Flows;

internal enum TokenValidationMode
{
    Normal,
    Import
}
