/*
 * Connects a tree list box to the tree list view model in its data context and follows the data
 * context as it changes. The view model's BringingItemIntoView event is handled through a weak
 * event manager: the handler asks the control to bring the item into view and writes the result
 * back into the event arguments. The control's FilterApplied event is passed on to the view
 * model's OnFilterApplied.
 */
using ActiproSoftware.Windows.Controls.Grids;
using Microsoft.Xaml.Behaviors;
using WelvoTec.UI.Modules.TreeList.Implementations;
using WelvoTec.UI.Modules.TreeList.Interfaces;
using System.Windows;

namespace WelvoTec.UI.Modules.TreeList.Views;

internal class TreeListViewModelBehavior : Behavior<TreeListBox>
{
    protected override void OnAttached()
    {
        base.OnAttached();

        AssociatedObject.DataContextChanged += AssociatedObject_DataContextChanged;
        AssociatedObject.FilterApplied += AssociatedObject_FilterApplied;

        // A view model that was set before attaching gets no DataContextChanged event, so it is
        // connected here.
        if (AssociatedObject.DataContext is ITreeListViewModel viewModel)
        {
            ConnectViewModel(viewModel);
        }
    }
    protected override void OnDetaching()
    {
        // Disconnects the current view model so its event no longer reaches a detached behavior.
        if (AssociatedObject.DataContext is ITreeListViewModel viewModel)
        {
            DisconnectViewModel(viewModel);
        }

        AssociatedObject.DataContextChanged -= AssociatedObject_DataContextChanged;
        AssociatedObject.FilterApplied -= AssociatedObject_FilterApplied;

        base.OnDetaching();
    }
    private void AssociatedObject_DataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
    {
        if (e.OldValue is ITreeListViewModel oldViewModel)
        {
            DisconnectViewModel(oldViewModel);
        }

        if (e.NewValue is ITreeListViewModel newViewModel)
        {
            ConnectViewModel(newViewModel);
        }
    }
    private void ConnectViewModel(ITreeListViewModel viewModel)
    {
        // The weak subscription means the view model's event does not keep this behavior alive.
        WeakEventManager<ITreeListViewModel, TreeListItemEventArgs>.AddHandler(viewModel, nameof(ITreeListViewModel.BringingItemIntoView), ViewModel_BringingItemIntoView);
    }
    private void DisconnectViewModel(ITreeListViewModel viewModel)
    {
        WeakEventManager<ITreeListViewModel, TreeListItemEventArgs>.RemoveHandler(viewModel, nameof(ITreeListViewModel.BringingItemIntoView), ViewModel_BringingItemIntoView);
    }
    private void ViewModel_BringingItemIntoView(object? sender, TreeListItemEventArgs e)
    {
        // BroughtIntoView tells whoever raised the event whether the control managed to show the
        // item.
        e.BroughtIntoView = AssociatedObject.BringItemIntoView(e.Item);
    }
    private void AssociatedObject_FilterApplied(object sender, RoutedEventArgs e)
    {
        if (AssociatedObject.DataContext is ITreeListViewModel viewModel)
        {
            viewModel.OnFilterApplied();
        }
    }
}
