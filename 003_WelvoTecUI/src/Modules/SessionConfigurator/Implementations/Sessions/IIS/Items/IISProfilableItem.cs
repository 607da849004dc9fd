using CommunityToolkit.Mvvm.ComponentModel;
using WelvoTec.UI.Modules.SessionConfigurator.Interfaces.Sessions.IIS;
using WelvoTec.UI.Core.Mvvm;
using WelvoTec.UI.Core.Collections;
using System.Collections.Generic;
using WelvoTec.UI.Modules.SessionConfigurator.Interfaces.Sessions.Shared;
using System.Collections.ObjectModel;
using System.Windows;
using System.Diagnostics.CodeAnalysis;

namespace WelvoTec.UI.Modules.SessionConfigurator.Implementations.Sessions.IIS.Items;

/// <summary>
/// Represents the base class of classes implementing <see cref="IIISProfilableItem"/>.
/// </summary>
internal abstract partial class IISProfilableItem : ObservableObject, IIISProfilableItem
{
    #region Private Fields

    /// <summary>
    /// The synchronizer for <see cref="IsChecked"/>.
    /// </summary>
    private readonly RecursiveTreeSelectionManager<IIISProfilableItem> isCheckedSynchronizer;

    /// <summary>
    /// The value of <see cref="IsChecked"/>.
    /// </summary>
    private bool? isChecked;

    /// <summary>
    /// The value of <see cref="Selector"/>.
    /// </summary>
    [ObservableProperty]
    private IIISProfilableItemSelectorModel? selector;

    /// <summary>
    /// The value of <see cref="IsExpanded"/>.
    /// </summary>
    [ObservableProperty]
    private bool isExpanded;

    #endregion

    #region Protected Constructors

    /// <summary>
    /// Initializes a new instance of the <see cref="IISProfilableItem"/> class.
    /// </summary>
    protected IISProfilableItem() : this(Enumerable.Empty<IIISProfilableItem>())
    {
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="IISProfilableItem"/> class.
    /// </summary>
    /// <param name="items">
    /// The collection of child items.
    /// </param>
    protected IISProfilableItem(IEnumerable<IIISProfilableItem> items)
    {
        // Children are copied into the private collection before the synchronizer is built, so the
        // synchronizer sees the full initial set of items.
        ArgumentNullException.ThrowIfNull(items);
        this.items.AddRange(items);

        // Provide a read-only wrapper for the items collection.
        Items = new ReadOnlyObservableCollection<IIISProfilableItem>(this.items);

        // Prepare the recursive check state synchronization.
        isCheckedSynchronizer = new RecursiveTreeSelectionManager<IIISProfilableItem>(this, this.items, i => i.IsChecked);
    }

    #endregion

    #region Public Abstract Properties

    /// <inheritdoc/>
    public abstract string Name { get; }

    /// <inheritdoc/>
    public abstract ResourceKey Icon { get; }

    #endregion

    #region Public Properties

    /// <inheritdoc/>
    public IReadOnlyList<IIISProfilableItem> Items { get; }

    /// <inheritdoc/>
    public bool? IsChecked
    {
        get => isChecked;
        set
        {
            // The null check matters: WPF bindings or field initializers may set IsChecked before
            // the constructor has assigned the synchronizer.
            isCheckedSynchronizer?.ValidateSelectionProperty(value);
            // The selector is told only when the value actually changes, so setting the same state
            // again raises no notification.
            if (SetProperty(ref isChecked, value))
            {
                // The selector may be null until the item is attached to a tree; changes made
                // before that are not reported.
                Selector?.OnItemCheckedChanged(this);
            }
        }
    }

    #endregion

    #region Private Fields

    /// <summary>
    /// The child items.
    /// </summary>
    /// <remarks>
    /// Will be exposed as a read-only collection to prevent direct modification.
    /// </remarks>
    private readonly ItemPropertyChangedCollection<IIISProfilableItem> items = [];

    #endregion

    #region Protected Methods

    /// <summary>
    /// Raised when <see cref="IsExpanded"/> has changed.
    /// </summary>
    protected virtual void OnIsExpandedChanged()
    {
    }

    #endregion

    #region Private Methods

    /// <summary>
    /// Passes the new selector on to the child items.
    /// </summary>
    /// <param name="value">
    /// The new value of <see cref="Selector"/>.
    /// </param>
    partial void OnSelectorChanged(IIISProfilableItemSelectorModel? value)
    {
        // Every child is given the same selector, and each child passes it on to its own children,
        // so one assignment at the root reaches the whole subtree.
        foreach (var item in Items)
        {
            item.Selector = value;
        }
    }

    /// <summary>
    /// Forwards the change of <see cref="IsExpanded"/> to <see cref="OnIsExpandedChanged()"/>.
    /// </summary>
    /// <param name="value">
    /// The new value of <see cref="IsExpanded"/>.
    /// </param>
    partial void OnIsExpandedChanged(bool value)
    {
        // This forwards to the virtual hook, so subclasses can react to expansion without touching
        // the generated partial method.
        OnIsExpandedChanged();
    }

    #endregion

    #region Public Methods

    /// <inheritdoc/>
    public abstract void GetSelection(IIISProfilableItemSelection selection);

    /// <inheritdoc/>
    public abstract void SetSelection(IIISProfilableItemSelection selection);

    /// <inheritdoc/>
    public virtual IEnumerable<IBrowserUrlModel> GetBrowserUrls()
    {
        // The default is an empty sequence, never null, so callers can enumerate the result
        // without a null check.
        return Enumerable.Empty<IBrowserUrlModel>();
    }

    #endregion
}
