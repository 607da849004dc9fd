using System.Windows;
using System.Windows.Controls;
using WelvoTec.UI.Modules.ThreadSelector.Interfaces;

namespace WelvoTec.UI.Modules.ThreadSelector.Views;

/// <summary>
/// Interaction logic for <see cref="ThreadSelectorView"/>.
/// </summary>
internal partial class ThreadSelectorView : UserControl
{
    /// <summary>
    /// Initializes a new instance of the <see cref="ThreadSelectorView"/> class.
    /// </summary>
    public ThreadSelectorView()
    {
        // The parameterless constructor keeps the XAML designer working; the DI constructor chains
        // to it.
        this.InitializeComponent();
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="ThreadSelectorView"/> class.
    /// </summary>
    /// <param name="viewModel">the view model</param>
    public ThreadSelectorView(IThreadSelectorViewModel viewModel) : this()
    {
        // The view model gets OnLoaded only through the Loaded handler, so the DataContext has to
        // be set before the control loads.
        this.DataContext = viewModel ?? throw new ArgumentNullException(nameof(viewModel));
    }

    /// <summary>
    /// Handles the <see cref="UserControl.Loaded"/> event.
    /// </summary>
    /// <param name="sender">The event source.</param>
    /// <param name="e">An <see cref="RoutedEventArgs"/> that contains the event data.</param>
    private void UserControl_Loaded(object sender, RoutedEventArgs e)
    {
        (this.DataContext as IThreadSelectorViewModel)?.OnLoaded();
    }
}
