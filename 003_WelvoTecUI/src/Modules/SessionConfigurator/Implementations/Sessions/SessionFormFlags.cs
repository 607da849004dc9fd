/*
 * Bit flags for a session form, where ElevatedPrivilegesRequired is the only flag defined and uses
 * bit zero.
 */
using System;

namespace WelvoTec.UI.Modules.SessionConfigurator.Implementations.Sessions;

[Flags]
enum SessionFormFlags
{
    None = 0,
    ElevatedPrivilegesRequired = 1 << 0,
}
