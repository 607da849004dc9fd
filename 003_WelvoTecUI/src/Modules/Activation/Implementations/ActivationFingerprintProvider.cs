/*
 * Derives machine and user fingerprints as uppercase hex SHA-256 hashes (64 characters each), then
 * checks an activation token against both to tie a license to one Windows machine and account.
 */
using Microsoft.Win32;
using WelvoTec.UI.Modules.Activation.Interfaces;
using WelvoTec.Web.Client.Licensing;
using System;
using System.Security.Cryptography;
using System.Security.Principal;
using System.Text;

namespace WelvoTec.UI.Modules.Activation.Implementations;

internal class ActivationFingerprintProvider : IActivationFingerprintProvider
{
    public string GetMachineFingerprint()
    {
        // Opening the 64-bit registry view means a 32-bit process reads the same MachineGuid as a
        // 64-bit one, instead of the redirected key.
        using var hklm = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Registry64);
        using var cryptographySubKey = hklm.OpenSubKey(@"SOFTWARE\Microsoft\Cryptography");
        var machineGuidValue = cryptographySubKey?.GetValue("MachineGuid") as string
            ?? throw new InvalidOperationException("MachineGuid not found in registry.");

        if (!Guid.TryParse(machineGuidValue, out var machineGuid))
        {
            throw new InvalidOperationException("MachineGuid cannot be parsed.");
        }

        // Hashing the parsed GUID's bytes, not its text, makes the result independent of how the
        // registry string is cased or formatted.
        var machineGuidBytes = machineGuid.ToByteArray();
        return Convert.ToHexString(SHA256.HashData(machineGuidBytes));
    }

    public string GetUserFingerprint()
    {
        using var identity = WindowsIdentity.GetCurrent();

        var user = identity.User
            ?? throw new InvalidOperationException("Windows user security identifier is null.");

        // The SID string is the account's identifier, which stays the same when the user name is
        // changed.
        var stableUserIdentifier = user.Value;
        return Convert.ToHexString(SHA256.HashData(Encoding.UTF8.GetBytes(stableUserIdentifier)));
    }

    public bool MatchFingerprints(ActivationToken token)
    {
        ArgumentNullException.ThrowIfNull(token);

        var currentMachineFingerprint = GetMachineFingerprint();

        // The comparison ignores case, so a token holding lowercase hex still matches the
        // uppercase output of Convert.ToHexString.
        if (!currentMachineFingerprint.Equals(
            token.MachineFingerprint, StringComparison.OrdinalIgnoreCase))
        {
            return false;
        }

        // The user fingerprint is computed only after the machine fingerprint has matched.
        var currentUserFingerprint = GetUserFingerprint();

        if (!currentUserFingerprint.Equals(
            token.UserFingerprint, StringComparison.OrdinalIgnoreCase))
        {
            return false;
        }

        return true;
    }
}
