/*
 * Sends navigation requests as messages through the shared messenger, so any recipient registered
 * for CodeEditorNavigationMessage handles them; the service keeps no state.
 */
using CommunityToolkit.Mvvm.Messaging;

using WelvoTec.UI.Modules.CodeEditor.Interfaces;

namespace WelvoTec.UI.Modules.CodeEditor.Implementations;

internal class CodeEditorNavigationService(IMessenger messenger) : ICodeEditorNavigationService
{
    private readonly IMessenger messenger = messenger ?? throw new ArgumentNullException(nameof(messenger));

    public void NavigateTo(int line, int column)
    {
        messenger.Send(new CodeEditorNavigationMessage(line, column));
    }
}
