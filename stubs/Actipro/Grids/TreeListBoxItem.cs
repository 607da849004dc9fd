// Stand-in for ActiproSoftware's TreeListBoxItem: the row of one tree item, indented by its level,
// with an expander when the item can have children.
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;

namespace ActiproSoftware.Windows.Controls.Grids;

public class TreeListBoxItem : ListBoxItem
{
    private readonly ToggleButton expander = new() { Width = 16, Height = 16, Focusable = false, VerticalAlignment = VerticalAlignment.Center };
    private readonly ContentPresenter presenter = new();
    private readonly DockPanel panel = new();

    public TreeListBoxItem()
    {
        DockPanel.SetDock(expander, Dock.Left);
        panel.Children.Add(expander);
        panel.Children.Add(presenter);
        expander.Click += (s, e) => Owner?.ToggleIsExpanded(Item!);
        expander.Checked += (s, e) => expander.Content = "\u2212";
        expander.Unchecked += (s, e) => expander.Content = "+";
    }

    internal TreeListBox? Owner { get; private set; }

    internal object? Item { get; private set; }

    internal void Prepare(TreeListBox owner, TreeListBox.Row row)
    {
        Owner = owner;
        Item = row.Item;
        DataContext = row.Item;
        ContentTemplate = null;
        ContentTemplateSelector = null;
        presenter.Content = owner.CreateRowContent(row.Item);
        presenter.ContentTemplate = owner.ItemTemplate;
        panel.Margin = new Thickness(row.Level * owner.IndentIncrement, 0, 0, 0);
        Content = panel;
        UpdateState();
    }

    /// <summary>Shows the item's expander, expansion and selection as the adapter reports them.</summary>
    internal void UpdateState()
    {
        if (Owner?.ItemAdapter is not { } adapter || Item is null)
        {
            return;
        }
        expander.Visibility = adapter.CanHaveChildren(Owner, Item) ? Visibility.Visible : Visibility.Hidden;
        expander.IsChecked = adapter.GetIsExpanded(Owner, Item);
        expander.Content = expander.IsChecked == true ? "\u2212" : "+";
        IsSelected = adapter.GetIsSelected(Owner, Item);
    }

    protected override void OnSelected(RoutedEventArgs e)
    {
        base.OnSelected(e);
        if (Owner is not null && Item is not null)
        {
            Owner.ItemAdapter?.SetIsSelected(Owner, Item, true);
        }
    }

    protected override void OnUnselected(RoutedEventArgs e)
    {
        base.OnUnselected(e);
        if (Owner is not null && Item is not null)
        {
            Owner.ItemAdapter?.SetIsSelected(Owner, Item, false);
        }
    }

    protected override void OnMouseDoubleClick(MouseButtonEventArgs e)
    {
        base.OnMouseDoubleClick(e);
        if (Owner?.ItemAdapter?.GetDefaultActionCommand(Owner, Item!) is { } command && command.CanExecute(null))
        {
            command.Execute(null);
        }
    }

    protected override void OnContextMenuOpening(ContextMenuEventArgs e)
    {
        base.OnContextMenuOpening(e);
        if (Owner is not null && Item is not null && Owner.RequestItemMenu(Item) is { } menu)
        {
            menu.PlacementTarget = this;
            menu.IsOpen = true;
            e.Handled = true;
        }
    }
}
