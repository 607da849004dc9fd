/*
 * Gives the call tree toolbar its commands by forwarding to the commands of the selected call tree
 * item. For expand, it falls back to the root item when nothing is selected, and it uses disabled
 * commands otherwise. It raises change notifications for these properties when the root or
 * selection changes, so bound buttons pick up the new command.
 */
using CommunityToolkit.Mvvm.Input;
using WelvoTec.UI.Core.Helpers;
using WelvoTec.UI.Modules.CallGrid.Implementations;
using WelvoTec.UI.Modules.CallTree.Interfaces;
namespace WelvoTec.UI.Modules.CallTree.Implementations
{
    /// <summary>
    /// Provides the call tree tool bar.
    /// </summary>
    /// <param name="settings">
    /// The call tree settings.
    /// </param>
    internal class CallTreeToolBarViewModel(ICallTreeSettings settings) : CallGridToolBarViewModel, ICallTreeToolBarViewModel
    {
        /// <inheritdoc />
        public ICallTreeSettings Settings { get; } = settings ?? throw new ArgumentNullException(nameof(settings));

        /// <inheritdoc />
        protected override void OnRootItemChanged()
        {
            base.OnRootItemChanged();
            // Only the expand command reads RootItem, so only it is refreshed here.
            OnPropertyChanged(nameof(ExpandExpensiveCallsCommand));
        }

        /// <inheritdoc />
        protected override void OnSelectionChanged()
        {
            base.OnSelectionChanged();
            // Both commands read SelectedItem, so both must be re-raised.
            OnPropertyChanged(nameof(ExpandExpensiveCallsCommand));
            OnPropertyChanged(nameof(ViewSubtreeMethodsCommand));
        }

        /// <inheritdoc />
        public IAsyncRelayCommand ExpandExpensiveCallsCommand => ((SelectedItem ?? RootItem) as ICallCallTreeItem)?.ExpandExpensiveCallsCommand ?? RelayCommands.DisabledAsync;

        /// <inheritdoc />
        public IRelayCommand ViewSubtreeMethodsCommand => (SelectedItem as ICallCallTreeItem)?.ViewSubtreeMethodsCommand ?? RelayCommands.Disabled;
    }
}
