/*
 * Keeps the activation token as a single value named ActivationToken through RegistryHelper's
 * user-value calls.
 */
using System;
using WelvoTec.Foundation.Common;
using WelvoTec.UI.Modules.Activation.Interfaces;

namespace WelvoTec.UI.Modules.Activation.Implementations;

internal class ActivationStore : IActivationStore
{
    const string RegistryValueName = "ActivationToken";

    public void ClearToken()
    {
        RegistryHelper.DeleteUserValue(RegistryValueName);
    }

    public string LoadToken()
    {
        // A missing value, or one that is not a string, yields null, which the loader treats as no
        // activation.
        return RegistryHelper.GetUserValue(RegistryValueName) as string;
    }

    public void SaveToken(string token)
    {
        if (token == null)
            throw new ArgumentNullException(nameof(token));

        RegistryHelper.SetUserValue(RegistryValueName, token);
    }
}
