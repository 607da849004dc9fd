using System.Windows;
using ActiproSoftware.Windows.Controls.Bars;

namespace WelvoTec.UI.Core.Mvvm
{
    /// <summary>
    /// Interaction logic for a context menu view.
    /// </summary>
    internal partial class ContextMenuView : BarContextMenu
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ContextMenuView"/> class.
        /// </summary>
        public ContextMenuView()
        {
            InitializeComponent();
        }

        /// <inheritdoc/>
        protected override void OnOpened(RoutedEventArgs e)
        {
            base.OnOpened(e);
            // The view model is told after the base handling, and only when the data context
            // implements the interface.
            if (this.DataContext is IContextMenuViewModel viewModel)
                viewModel.OnOpened();
        }

        /// <inheritdoc/>
        protected override void OnClosed(RoutedEventArgs e)
        {
            base.OnClosed(e);
            if (this.DataContext is IContextMenuViewModel viewModel)
                viewModel.OnClosed();
        }
    }
}
