using WelvoTec.UI.Modules.CallGrid.Implementations;
using WelvoTec.UI.Modules.CallGrid.Interfaces;
using WelvoTec.UI.Modules.CallTree.Interfaces;
using WelvoTec.UI.Modules.Session.Interfaces;
namespace WelvoTec.UI.Modules.CallTree.Implementations
{
    /// <summary>
    /// Provides the call tree tool.
    /// </summary>
    internal class CallTreeToolViewModel : CallGridToolViewModel, ICallTreeToolViewModel
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="CallTreeToolViewModel"/> class.
        /// </summary>
        /// <param name="toolBar">
        /// The tool bar view-model.
        /// </param>
        /// <param name="callGrid">
        /// The call grid.
        /// </param>
        public CallTreeToolViewModel(ICallTreeToolBarViewModel toolBar, ICallGridViewModel callGrid) : base(callGrid)
        {
            ToolBar = toolBar ?? throw new ArgumentNullException(nameof(toolBar));
            // The tool bar is linked to the grid so that its commands follow the grid's selection
            // and root.
            toolBar.TreeList = callGrid;
        }

        /// <inheritdoc />
        public ICallTreeToolBarViewModel ToolBar { get; }

        /// <inheritdoc />
        protected override void Dispose(bool disposing)
        {
            if (disposing)
                ToolBar.Dispose();
            base.Dispose(disposing);
        }

        /// <inheritdoc />
        public async Task ShowNodeAsync(ISessionDatabase database, long nodeId, CancellationToken cancellationToken = default)
        {
            // Requests for a different session database, or when there is no root call item, are
            // ignored.
            if (CallGrid.Tree?.RootItem is not ICallCallTreeItem rootItem || rootItem.Tree.Database != database)
                return; // Ignore for different sessions

            var item = await rootItem.ExpandPathAsync(nodeId, cancellationToken);
            // The tree may be replaced while the path is expanding; if the root changed, the
            // result belongs to the old tree and is not used.
            if (CallGrid.Tree?.RootItem != rootItem)
                return; // Stop if the tree changed

            // Other branches are collapsed before the item is selected and scrolled to, so the
            // view shows only the path to it.
            item.CollapseOthers();
            item.IsSelected = true;
            item.BringIntoView();
        }
    }
}
