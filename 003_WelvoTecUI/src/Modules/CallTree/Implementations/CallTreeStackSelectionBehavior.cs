using WelvoTec.UI.Modules.CallTree.Interfaces;
using WelvoTec.UI.Modules.TreeList.Implementations;
using WelvoTec.UI.Modules.TreeList.Interfaces;
namespace WelvoTec.UI.Modules.CallTree.Implementations
{
    /// <summary>
    /// Provides stack selection for call tree items.
    /// </summary>
    internal class CallTreeStackSelectionBehavior : TreeListBehavior
    {
        /// <summary>
        /// A collection of items in the selected stack.
        /// </summary>
        private readonly List<ICallCallTreeItem> selectedStackItems = [];

        /// <summary>
        /// The selected item or <c>null</c> if no item is selected.
        /// </summary>
        private ITreeListItem? selectedItem;

        /// <inheritdoc />
        public override void OnIsSelectedChanged(ITreeListItem item)
        {
            ArgumentNullException.ThrowIfNull(item);

            base.OnIsSelectedChanged(item);

            if (item.IsSelected)
            {
                // Selecting an item that is already selected is a no-op, so the highlighted stack
                // is not rebuilt.
                if (selectedItem != item)
                {
                    DeselectItem();
                    SelectItem(item);
                }
            }
            else
            {
                // Only the tracked item clears the stack. A stale deselect event for some other
                // item leaves the current highlight alone.
                if (selectedItem == item)
                    DeselectItem();
            }
        }

        /// <summary>
        /// Deselects the current item.
        /// </summary>
        private void DeselectItem()
        {
            if (selectedItem == null)
                return;

            foreach (var stackItem in selectedStackItems)
            {
                stackItem.IsSelectedStack = false;
            }
            // The list is cleared so that the next selection starts with an empty set of marked
            // items.
            selectedStackItems.Clear();
            selectedItem = null;
        }

        /// <summary>
        /// Selects the specified <paramref name="item"/> and updates its stack.
        /// </summary>
        /// <param name="item">
        /// The item to select.
        /// </param>
        private void SelectItem(ITreeListItem item)
        {
            if (selectedItem == item)
                return;

            // The selected item and all its ancestors are marked. Items that are not call items
            // are skipped because they have no stack flag.
            foreach (var stackItem in item.GetAncestors().Prepend(item).OfType<ICallCallTreeItem>())
            {
                stackItem.IsSelectedStack = true;
                selectedStackItems.Add(stackItem);
            }

            selectedItem = item;
        }
    }
}
