/*
 * Abstract subclass of View that adds no members of its own.
 */
namespace WelvoTec.UI.Core.Mvvm.Docking;

internal abstract class DockingView : View
{
}
