/*
 * Result of matching source code: a match, a mismatch, or a match that cannot be verified.
 */
namespace WelvoTec.UI.Modules.CodeEditor.Interfaces;

internal enum CodeMatchStatus
{
    Match,
    Mismatch,
    Unverifiable
}
