using System;
using System.ComponentModel;
using WelvoTec.UI.Core.Collections;

namespace WelvoTec.UI.Core.Mvvm;

/// <summary>
/// Defines a model that tracks the selected items of a view.
/// </summary>
/// <typeparam name="T">The type of the selectable items.</typeparam>
internal interface IItemSelection<T> : INotifyPropertyChanged
{
    /// <summary>
    /// Gets the currently selected item.
    /// </summary>
    T SelectedItem { get; }

    /// <summary>
    /// Gets the currently selected items.
    /// </summary>
    IReadOnlyBindableList<T> SelectedItems { get; }

    /// <summary>
    /// Notifies listeners that the selection has changed to the specified item.
    /// </summary>
    void NotifySelectionChanged(T item);

    /// <summary>
    /// Occurs when the selection has changed.
    /// </summary>
    event EventHandler<ItemSelectionEventArgs<T>>? SelectionChanged;
}
