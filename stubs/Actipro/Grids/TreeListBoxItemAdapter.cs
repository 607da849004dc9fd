// Stand-in for ActiproSoftware's TreeListBoxItemAdapter: tells a TreeListBox how to read an
// item's children, expansion and selection (through the *Path properties by default).
using System.Collections;
using System.Windows.Input;

namespace ActiproSoftware.Windows.Controls.Grids;

public class TreeListBoxItemAdapter
{
    public string? ChildrenPath { get; set; }

    public string? IsExpandedPath { get; set; }

    public string? IsSelectedPath { get; set; }

    public virtual IEnumerable? GetChildren(TreeListBox ownerControl, object item) => GetPathValue(item, ChildrenPath) as IEnumerable;

    public virtual bool CanHaveChildren(TreeListBox ownerControl, object item) => GetChildren(ownerControl, item)?.Cast<object>().Any() ?? false;

    public virtual TreeItemChildrenQueryMode GetChildrenQueryMode(TreeListBox ownerControl, object item) => TreeItemChildrenQueryMode.RetrieveIfExisting;

    public virtual bool GetIsExpanded(TreeListBox ownerControl, object item) => GetPathValue(item, IsExpandedPath) is true;

    public virtual void SetIsExpanded(TreeListBox ownerControl, object item, bool value) => SetPathValue(item, IsExpandedPath, value);

    public virtual bool GetIsSelected(TreeListBox ownerControl, object item) => GetPathValue(item, IsSelectedPath) is true;

    public virtual void SetIsSelected(TreeListBox ownerControl, object item, bool value) => SetPathValue(item, IsSelectedPath, value);

    public virtual string? GetSearchText(TreeListBox ownerControl, object item) => item?.ToString();

    public virtual ICommand? GetDefaultActionCommand(TreeListBox ownerControl, object item) => null;

    /// <summary>The children that the item already has, read through ChildrenPath when set (so that no loading starts).</summary>
    internal IEnumerable? GetExistingChildren(TreeListBox ownerControl, object item)
        => ChildrenPath is null ? GetChildren(ownerControl, item) : GetPathValue(item, ChildrenPath) as IEnumerable;

    private static object? GetPathValue(object item, string? path)
        => path is null ? null : item.GetType().GetProperty(path)?.GetValue(item);

    private static void SetPathValue(object item, string? path, object value)
    {
        if (path is not null && item.GetType().GetProperty(path) is { CanWrite: true } property)
        {
            property.SetValue(item, value);
        }
    }
}
