/*
 * Bit flags for string formatting that combine with |; None is zero, meaning no option is set.
 */
using System;

namespace WelvoTec.UI.Modules.CallGrid.Interfaces;

[Flags]
internal enum CallStringOptions
{
    None = 0,

    OmitMethodType = 1,
}
