/*
 * Wraps an existing call tree item in a list item bound to a required parent view model, then
 * initializes it with the injected source factory before returning it.
 */
using WelvoTec.UI.Modules.CallGrid;
using WelvoTec.UI.Modules.CallGrid.Interfaces;

namespace WelvoTec.UI.Modules.CallList.Implementations.CallGrid;

internal class CallCallListItemFactory
{
    private readonly ICallCallTreeItemFactory sourceFactory;


    public CallCallListItemFactory(ICallCallTreeItemFactory sourceFactory)
    {
        this.sourceFactory = sourceFactory ?? throw new ArgumentNullException(nameof(sourceFactory));
    }


    public ICallCallTreeItem Invoke(ICallCallTreeItem sourceItem, ICallTreeViewModel parent)
    {
        ArgumentNullException.ThrowIfNull(sourceItem);
        ArgumentNullException.ThrowIfNull(parent);

        ICallCallTreeItem item = new CallCallListItem(sourceItem, parent);
        // The factory reaches the item through Initialize, not its constructor.
        item.Initialize(sourceFactory);
        return item;
    }
}
