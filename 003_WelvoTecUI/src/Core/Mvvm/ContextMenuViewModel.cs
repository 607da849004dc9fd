/*
 * Holds a context menu's bindable items and optional mini toolbar, with Opened and Closed events
 * raised only when the owner calls OnOpened or OnClosed.
 */
using ActiproSoftware.Windows.Controls.Bars.Mvvm;
using CommunityToolkit.Mvvm.ComponentModel;
using WelvoTec.UI.Core.Collections;

namespace WelvoTec.UI.Core.Mvvm;

internal partial class ContextMenuViewModel : ObservableObject, IContextMenuViewModel
{
    public IBindableList<object> Items { get; } = new BindableCollection<object>();

    /// <summary>
    /// Exposes the same collection instance through the interface.
    /// </summary>
    IList<object> IContextMenuViewModel.Items => Items;

    [ObservableProperty]
    public partial MiniToolBarViewModel? MiniToolBar { get; set; }

    public event EventHandler? Opened;

    public virtual void OnOpened() => Opened?.Invoke(this, EventArgs.Empty);

    public event EventHandler? Closed;

    public virtual void OnClosed() => Closed?.Invoke(this, EventArgs.Empty);
}
