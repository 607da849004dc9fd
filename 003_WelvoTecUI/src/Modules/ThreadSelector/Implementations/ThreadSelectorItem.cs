/*
 * Abstract base for thread selector tree-list rows. It adds a thread's required name, optional id,
 * and selected and total profiled times as observable properties, and it makes each row searchable
 * by its name.
 */
using System.CodeDom.Compiler;
using System.Diagnostics.CodeAnalysis;
using CommunityToolkit.Mvvm.ComponentModel;
using WelvoTec.Foundation.Common;
using WelvoTec.UI.Modules.ThreadSelector.Interfaces;
using WelvoTec.UI.Modules.TreeList.Implementations;

namespace WelvoTec.UI.Modules.ThreadSelector.Implementations;

internal abstract partial class ThreadSelectorItem : TreeListItem, IThreadSelectorItem
{
    protected ThreadSelectorItem(IThreadSelectorTree tree, TreeListItemOptions options)
        : base(tree, options)
    {
    }
    
    /// <summary>
    /// Hides the base Tree with a typed view. The cast holds as long as base.Tree is the
    /// IThreadSelectorTree passed to the constructor.
    /// </summary>
    public new IThreadSelectorTree Tree => (IThreadSelectorTree)base.Tree;

    [ObservableProperty]
    public required partial string Name { get; set; }

    [ObservableProperty][field: AllowNull, MaybeNull]
    public partial int? Id { get; set; }

    [ObservableProperty][field: AllowNull, MaybeNull]
    public partial PreciseTimeSpan? SelectedTime { get; set; }

    [ObservableProperty][field: AllowNull, MaybeNull]
    public partial PreciseTimeSpan? TotalTime { get; set; }

    public override string? SearchText => Name;
}
