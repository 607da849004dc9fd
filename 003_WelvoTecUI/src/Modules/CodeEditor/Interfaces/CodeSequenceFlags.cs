/*
 * Bit flags for a code sequence; Hidden and Extern can combine into 3.
 */
using System;

namespace WelvoTec.UI.Modules.CodeEditor.Interfaces;

[Flags]
internal enum CodeSequenceFlags
{
    None = 0,
    Hidden = 1,
    Extern = 2
}
