/*
 * Moves the editor to a given line and column.
 */
namespace WelvoTec.UI.Modules.CodeEditor.Interfaces;

internal interface ICodeEditorNavigationService
{
    void NavigateTo(int line, int column);
}
