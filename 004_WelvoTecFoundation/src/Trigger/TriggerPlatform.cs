/*
 * Selects the x86 or x64 trigger and whether elevated privileges are requested.
 */
using System;
using System.Diagnostics.CodeAnalysis;

namespace WelvoTec.Foundation.Trigger;

public enum TriggerPlatform
{
    X86,
    X64,
}

[Flags]
public enum TriggerFlags
{
    None = 0,
    ElevatedPrivileges = 1 << 0,
}
