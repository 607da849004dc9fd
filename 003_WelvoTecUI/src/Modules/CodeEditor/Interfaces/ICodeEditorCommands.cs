/*
 * Three commands for a code file: open it, copy its full path, and open its containing folder.
 */
using System.Windows.Input;

namespace WelvoTec.UI.Modules.CodeEditor.Interfaces;

internal interface ICodeEditorCommands
{
    ICommand OpenFile { get; }

    ICommand CopyFullPath { get; }

    ICommand OpenContainingFolder { get; }
}
