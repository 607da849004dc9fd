/*
 * A code sequence with an offset, start and end lines and columns, and flags for hidden, extern
 * and whether it has columns.
 */
namespace WelvoTec.UI.Modules.CodeEditor.Interfaces;

internal interface ICodeSequence
{
    int Offset { get; }

    int StartLine { get; }

    int EndLine { get; }

    int StartColumn { get; }

    int EndColumn { get; }

    bool IsHidden { get; }

    bool IsExtern { get; }

    bool HasColumns { get; }
}
