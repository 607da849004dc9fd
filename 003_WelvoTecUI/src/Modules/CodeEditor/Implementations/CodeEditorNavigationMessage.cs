/*
 * Carries a target line and column for editor navigation requests.
 */
namespace WelvoTec.UI.Modules.CodeEditor.Implementations;

internal class CodeEditorNavigationMessage(int line, int column)
{
    public int Line => line;

    public int Column => column;
}
