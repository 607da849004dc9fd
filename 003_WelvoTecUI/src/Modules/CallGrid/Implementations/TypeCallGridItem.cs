/*
 * A call grid row for a profiled type, whose name, namespace and icons are computed lazily from
 * the tree's services. The display strings are cached in callStrings and cleared, with Name and
 * Namespace change notifications, whenever ProfiledType or the tree's display language changes. A
 * type change also invalidates the icons. Rows built with a children collection can expand, while
 * the others report no children.
 */
using System.ComponentModel;

using CommunityToolkit.Mvvm.ComponentModel;

using WelvoTec.Foundation.Data.Objects;
using WelvoTec.UI.Core.Helpers;
using WelvoTec.UI.Modules.CallGrid.Interfaces;
using WelvoTec.UI.Modules.TreeList.Implementations;
using WelvoTec.UI.Modules.TreeList.Interfaces;

namespace WelvoTec.UI.Modules.CallGrid.Implementations;

/// <summary>
/// Represents a type with methods being called.
/// </summary>
internal partial class TypeCallGridItem : CallGridItem, ITypeCallGridItem
{
    private readonly TreeListChildrenCollection? children;
    private ICallStrings? callStrings;

    protected TypeCallGridItem(ICallGridTree tree, TreeListItemOptions options)
        : base(tree, options)
    {
        // Every public constructor runs through this one, so each row listens for the tree's
        // display language changes.
        tree.PropertyChanged += Tree_PropertyChanged;
    }

    public TypeCallGridItem(ICallGridTree tree)
        : this(tree, TreeListItemOptions.None)
    {
    }

    public TypeCallGridItem(ICallGridTree tree, TreeListChildrenCollection children)
        : this(tree, TreeListItemOptions.CanHaveChildren)
    {
        this.children = children ?? throw new ArgumentNullException(nameof(children));
    }

    public TypeCallGridItem(ICallGridTree tree, IEnumerable<ITreeListItem> children)
        : this(tree, TreeListItemOptions.CanHaveChildren)
    {
        ArgumentNullException.ThrowIfNull(children);
        // A plain sequence is wrapped in a static children collection owned by this row.
        this.children = new StaticTreeListChildrenCollection(this, children);
    }

    #region TreeListItem Members
    /// <summary>
    /// Rows built without children return an empty array instead of null.
    /// </summary>
    public override IList<ITreeListItem> Children => (IList<ITreeListItem>?)children ?? Array.Empty<ITreeListItem>();
    #endregion

    private void Tree_PropertyChanged(object? sender, PropertyChangedEventArgs e)
    {
        if (e.IsPropertyChanged(nameof(ICallGridTree.DisplayProgrammingLanguage)))
        {
            InvalidateCallStrings();
        }
    }

    [ObservableProperty]
    public required partial ProfiledType ProfiledType { get; set; }

    partial void OnProfiledTypeChanged(ProfiledType value)
    {
        InvalidateIcons();
        InvalidateCallStrings();
    }

    #region CallGridItem Members
    protected override IEnumerable<ITreeListIcon> CreateIcons()
    {
        return Tree.CallIconService.GetTypeIcons(ProfiledType)
            .Concat(base.CreateIcons());
    }
    #endregion

    #region ICallGridItem Members
    public override string Name => CallStrings.Name;

    public override string? Namespace => CallStrings.Namespace;

    public override string ShortName => ProfiledType.TypeDefinition.Name;

    /// <summary>
    /// Computed on first read and reused until InvalidateCallStrings resets it, for example after
    /// the display language changes.
    /// </summary>
    private ICallStrings CallStrings => callStrings ??= Tree.CallStringService.GetTypeStrings(ProfiledType, Tree.DisplayProgrammingLanguage);
    #endregion

    #region Helpers
    private void InvalidateCallStrings()
    {
        // Clearing the cache first means that any getter reached through the following
        // notifications rebuilds the strings for the new type or language.
        callStrings = null;
        OnPropertyChanged(nameof(Name));
        OnPropertyChanged(nameof(Namespace));
    }
    #endregion
}
