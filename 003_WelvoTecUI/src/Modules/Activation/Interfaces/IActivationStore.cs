/*
 * Declares loading, saving and clearing of a single activation token held as a string that may be
 * null.
 */
namespace WelvoTec.UI.Modules.Activation.Interfaces;

internal interface IActivationStore
{
    string? LoadToken();

    void SaveToken(string? token);

    void ClearToken();
}
