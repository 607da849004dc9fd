/*
 * Supplies machine and user fingerprint strings and checks them against an activation token.
 */
using WelvoTec.Web.Client.Licensing;

namespace WelvoTec.UI.Modules.Activation.Interfaces;

internal interface IActivationFingerprintProvider
{
    string GetMachineFingerprint();
    string GetUserFingerprint();
    bool MatchFingerprints(ActivationToken token);
}
