/*
 * Groups what the code editor view binds to: global and editor settings, commands, the document
 * manager and a hit count flag.
 */
using WelvoTec.UI.Core.Services.Interfaces;

namespace WelvoTec.UI.Modules.CodeEditor.Interfaces;

internal interface ICodeEditorViewModel
{
    IGlobalSettings GlobalSettings { get; }

    ICodeEditorSettings EditorSettings { get; }

    ICodeEditorCommands EditorCommands { get; }

    ICodeDocumentManager DocumentManager { get; }

    bool HasHitCounts { get; }
}
