/*
 * Builds the call tree tool when the controller is activated and routes requests to show a given
 * node to it. Activation creates the toolbar, a grid sorted by total time descending with a call
 * tree source, the tool view-model and its view. It then adds the view and keeps the view-model. A
 * show-node message is ignored until that view-model is stored; after that, it makes the tool
 * active and starts expanding to the node without waiting.
 */
using ActiproSoftware.Windows.Controls.Docking;
using CommunityToolkit.Mvvm.Messaging;
using Microsoft.Extensions.DependencyInjection;
using WelvoTec.UI.Modules.CallGrid.Implementations;
using WelvoTec.UI.Modules.CallGrid.Interfaces;
using WelvoTec.UI.Modules.CallTree.Interfaces;
using WelvoTec.UI.Modules.CallTree.Messages;
using WelvoTec.UI.Modules.CallTree.Views;
namespace WelvoTec.UI.Modules.CallTree.Implementations
{
    using UI.Core.Helpers;

    /// <summary>
    /// Provides a controller for the <see cref="ICallTreeToolViewModel"/>.
    /// </summary>
    internal class CallTreeToolController : CallGridToolController, ICallTreeToolController,
        IRecipient<ShowCallTreeNodeMessage>
    {
        /// <summary>
        /// The call tree, or <c>null</c> if the tool is not activated.
        /// </summary>
        private ICallTreeToolViewModel? callTree;

        /// <inheritdoc />
        public CallTreeToolController(IServiceProvider services, object? serviceKey) : base(services, serviceKey)
        {
        }

        /// <inheritdoc />
        protected override void OnActivated()
        {
            base.OnActivated();
            CreateCallTree();
        }

        /// <summary>
        /// Creates the call tree.
        /// </summary>
        private void CreateCallTree()
        {
            var toolBar = Services.GetRequiredService<ICallTreeToolBarViewModel>();
            var callGrid = CreateGridViewModel();
            var tool = CreateToolViewModel(toolBar, callGrid);
            var toolView = ActivatorUtilities.CreateInstance<CallTreeToolView>(Services, tool);

            AddTool(toolView);
            // Stored after AddTool, so Receive does nothing until the view has been added.
            callTree = tool;
        }

        /// <inheritdoc />
        protected override ICallGridViewModel CreateGridViewModel(object? serviceKey = null)
        {
            var callGrid = base.CreateGridViewModel(serviceKey);
            // Sorting by TimeWithChildren descending puts the most expensive calls first.
            callGrid.SortDescriptions.AddDescending(nameof(ICallGridItem.TimeWithChildren));
            // ActivatorUtilities passes the item menu provider and resolves the remaining
            // constructor arguments of the tree source from Services.
            callGrid.TreeSource = ActivatorUtilities.CreateInstance<CallTreeTreeSource>(Services, GetItemMenuProvider());
            return callGrid;
        }

        /// <summary>
        /// Creates the call tree tool view-model.
        /// </summary>
        private ICallTreeToolViewModel CreateToolViewModel(ICallTreeToolBarViewModel toolBar, ICallGridViewModel callGrid)
        {
            var tool = ActivatorUtilities.CreateInstance<CallTreeToolViewModel>(Services, toolBar, callGrid);
            tool.DockState = DockingWindowState.Document;
            tool.SerializationId = "CallTree";
            tool.Title = Strings.CallTree;
            tool.IsOpenByDefault = true;
            tool.Index = 0;
            return tool;
        }

        /// <inheritdoc />
        public void Receive(ShowCallTreeNodeMessage message)
        {
            ArgumentNullException.ThrowIfNull(message);

            if (callTree != null)
            {
                callTree.IsActive = true;
                // Async.Begin starts the expansion without awaiting it, so Receive returns at
                // once. ShowNodeAsync ignores nodes from another session's database and stops if
                // the root item changes during the expansion.
                Async.Begin(() => callTree.ShowNodeAsync(message.Database, message.CallTreeNodeId));
            }
        }

        /// <inheritdoc />
        bool ICallTreeToolController.IsActive { get => IsActive; set => IsActive = value; }
    }
}
