/*
 * Defines the option flags and sort modes for tree list items.
 */
namespace WelvoTec.UI.Modules.TreeList.Implementations;

/// <summary>
/// Each value is a power of two, so flags combine; for example, CanHaveChildren | ChildrenLoaded is
/// 3.
/// </summary>
[Flags]
internal enum TreeListItemOptions
{
    None = 0,
    CanHaveChildren = 1,
    ChildrenLoaded = 2,
    Meta = 4
}

internal enum TreeListSortMode
{
    Tree,
    TreeSource
}
