/*
 * Window view base with an empty, overridable OnClosing hook.
 */
namespace WelvoTec.UI.Core.Mvvm;

internal abstract class WindowView : View
{
    public virtual void OnClosing()
    {
    }
}
