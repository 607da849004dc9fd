using System.Windows;
using System.Windows.Controls;
using WelvoTec.UI.Modules.CallGrid.Interfaces;

namespace WelvoTec.UI.Modules.CallGrid.Views;

/// <summary>
/// Provides the UI for a <see cref="ICallGridView" />.
/// </summary>
internal partial class CallGridView : UserControl
{
    /// <summary>
    /// Identifies the <see cref="EmptyContent" /> dependency property.
    /// </summary>
    public static readonly DependencyProperty EmptyContentProperty = DependencyProperty.Register(nameof(EmptyContent),
        typeof(object), typeof(CallGridView), new PropertyMetadata(null));

    /// <summary>
    /// Parameterless constructor used by XAML; the data context is then set by the parent.
    /// </summary>
    public CallGridView()
    {
        InitializeComponent();
    }

    /// <summary>
    /// Initializes a new instance of this control.
    /// </summary>
    /// <param name="viewModel">The view model to connect to.</param>
    public CallGridView(ICallGridViewModel viewModel)
        : this()
    {
        ArgumentNullException.ThrowIfNull(viewModel);

        DataContext = viewModel;
    }

    /// <summary>
    /// Gets or sets the empty content.
    /// </summary>
    public object? EmptyContent
    {
        get => GetValue(EmptyContentProperty);
        set => SetValue(EmptyContentProperty, value);
    }
}
