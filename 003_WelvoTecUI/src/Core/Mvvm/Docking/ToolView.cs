/*
 * Abstract subclass of DockingView that adds no members of its own.
 */
namespace WelvoTec.UI.Core.Mvvm.Docking;

internal abstract class ToolView : DockingView
{
}
