/*
 * Base tree-list item for one exception row in the grid. It adds the name, namespace, message and
 * throw count that sorting and search read, plus observable lists of the node and description ids
 * the row is tied to.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using WelvoTec.UI.Modules.ExceptionGrid.Interfaces;
using WelvoTec.UI.Modules.TreeList.Implementations;
using TreeListItem = WelvoTec.UI.Modules.TreeList.Implementations.TreeListItem;
using TreeListItemOptions = WelvoTec.UI.Modules.TreeList.Implementations.TreeListItemOptions;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace WelvoTec.UI.Modules.ExceptionGrid.Implementations;

abstract partial class ExceptionGridItem : TreeListItem, IExceptionGridItem
{
    protected ExceptionGridItem(IExceptionGridTree tree, TreeListItemOptions options)
        : base(tree, options)
    {
    }

    /// <summary>
    /// Hides the base Tree with the exception-grid tree type. The cast holds because the
    /// constructor only accepts an IExceptionGridTree.
    /// </summary>
    public new IExceptionGridTree Tree => (IExceptionGridTree)base.Tree;
    public abstract string Name { get; }
    public abstract string Namespace { get; }

    /// <summary>
    /// The CommunityToolkit generator turns these fields into Message and ThrowCount properties
    /// that raise change notifications.
    /// </summary>
    [ObservableProperty]
    private string? message;
    [ObservableProperty]
    private double? throwCount;
    
    public IList<long> NodeIds { get; } = new ObservableCollection<long>();
    public IList<long> DescriptionIds { get; } = new ObservableCollection<long>();

    /// <summary>
    /// Search matches on Name only.
    /// </summary>
    public override string? SearchText => Name;
}
