/*
 * Represents a group node of the IIS item tree that only holds children. It keeps no selection
 * state of its own, and its icon follows the expanded state.
 */
using System.Windows;
using WelvoTec.UI.Modules.SessionConfigurator.Interfaces.Sessions.IIS;
using WelvoTec.UI.Modules.SessionConfigurator.Views;

namespace WelvoTec.UI.Modules.SessionConfigurator.Implementations.Sessions.IIS.Items;

internal class IISProfilableGroup : IISProfilableItem
{
    public IISProfilableGroup(string name, IEnumerable<IIISProfilableItem> items)
        : base(items)
    {
        Name = name ?? throw new ArgumentNullException(nameof(name));
    }

    public override string Name { get; }

    public override ResourceKey Icon =>
        IsExpanded
            ? SessionConfiguratorResourceKeys.IISProfilableGroupExpandedIcon
            : SessionConfiguratorResourceKeys.IISProfilableGroupCollapsedIcon;

    /// <summary>
    /// Also raises a change for Icon, because the icon is computed from IsExpanded and bound views
    /// would otherwise keep the old image.
    /// </summary>
    protected override void OnIsExpandedChanged()
    {
        base.OnIsExpandedChanged();

        OnPropertyChanged(nameof(Icon));
    }

    /// <summary>
    /// Empty, so the group adds nothing to the selection; the recursive helpers still visit its
    /// children.
    /// </summary>
    public override void GetSelection(IIISProfilableItemSelection selection)
    {
    }

    public override void SetSelection(IIISProfilableItemSelection selection)
    {
    }
}
