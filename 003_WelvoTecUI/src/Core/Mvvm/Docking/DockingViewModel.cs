/*
 * Holds bindable docking state, and the toolkit's source generator turns each field into a
 * change-notifying property. Toggling IsOpen calls the OnOpened or OnClosed hook, which subclasses
 * override to react.
 */
using ActiproSoftware.Windows.Controls.Docking;
using CommunityToolkit.Mvvm.ComponentModel;

namespace WelvoTec.UI.Core.Mvvm.Docking;

internal abstract partial class DockingViewModel : ViewModel, IDockingViewModel
{
    [ObservableProperty]
    private string? title;
    [ObservableProperty]
    private DockingWindowState dockState;
    [ObservableProperty]
    private bool isOpen;

    protected virtual void OnOpened()
    {
    }

    protected virtual void OnClosed()
    {
    }

    [ObservableProperty]
    private bool isOpenByDefault;
    [ObservableProperty]
    private int index;
    [ObservableProperty]
    private bool isActive;
    [ObservableProperty]
    private bool canClose;
    [ObservableProperty]
    private bool destroyOnClose;
    [ObservableProperty]
    private string? serializationId;
    [ObservableProperty]
    private string? windowGroupName;

    /// <summary>
    /// Runs only when the value actually changes, so setting IsOpen to its current value calls no
    /// hook.
    /// </summary>
    partial void OnIsOpenChanged(bool value)
    {
        if (value)
            OnOpened();
        else
            OnClosed();
    }
}
