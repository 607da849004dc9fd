/*
 * Attached to a DockSite, this behavior destroys closed docking windows whose view model asks for
 * it. It also disposes their view and view model once the dock site unregisters them. Both
 * handlers find the view model through DockSiteHelper and act only when DestroyOnClose is set.
 */
using ActiproSoftware.Windows.Controls.Docking;
using Microsoft.Xaml.Behaviors;
using WelvoTec.UI.Core.Mvvm.Docking;

namespace WelvoTec.UI.Modules.Shell.Views;

/// <summary>
/// Behavior that destroys docking windows when they are closed.
/// </summary>
internal class DestroyDockingWindowsOnCloseBehavior : Behavior<DockSite>
{
    protected override void OnAttached()
    {
        base.OnAttached();

        AssociatedObject.WindowsClosed += DockSite_WindowsClosed;
        AssociatedObject.WindowUnregistered += DockSite_WindowUnregistered;
    }

    protected override void OnDetaching()
    {
        // Unhooking here stops the dock site from calling into a behavior that has been detached.
        AssociatedObject.WindowsClosed -= DockSite_WindowsClosed;
        AssociatedObject.WindowUnregistered -= DockSite_WindowUnregistered;

        base.OnDetaching();
    }

    private void DockSite_WindowsClosed(object? sender, DockingWindowsEventArgs e)
    {
        // One close event can carry several windows, so each window is checked on its own.
        foreach (DockingWindow window in e.Windows)
        {
            var viewModel = DockSiteHelper.GetViewModel(window);

            if (viewModel.DestroyOnClose)
            {
                window.Destroy();
            }
        }
    }

    private void DockSite_WindowUnregistered(object? sender, DockingWindowEventArgs e)
    {
        var view = DockSiteHelper.GetView(e.Window);
        var viewModel = DockSiteHelper.GetViewModel(e.Window);

        if (viewModel.DestroyOnClose)
        {
            (view as IDisposable)?.Dispose();
            viewModel?.Dispose();
        }
    }
}
