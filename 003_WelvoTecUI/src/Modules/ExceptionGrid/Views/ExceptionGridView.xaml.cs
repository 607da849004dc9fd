/*
 * Code-behind for the exception grid control. The parameterless constructor loads the XAML, and
 * the other one also sets the given view model as DataContext. EmptyContent is a dependency
 * property that defaults to null.
 */
using System.Windows;
using System.Windows.Controls;
using WelvoTec.UI.Modules.ExceptionGrid.Interfaces;

namespace WelvoTec.UI.Modules.ExceptionGrid.Views;

partial class ExceptionGridView : UserControl
{
    public static readonly DependencyProperty EmptyContentProperty = DependencyProperty.Register(
        nameof(EmptyContent), typeof(object), typeof(ExceptionGridView), new PropertyMetadata(default));

    public ExceptionGridView() =>
        InitializeComponent();

    public ExceptionGridView(IExceptionGridViewModel viewModel)
        : this()
    {
        ArgumentNullException.ThrowIfNull(viewModel);
        DataContext = viewModel;
    }

    public object? EmptyContent
    {
        get { return GetValue(EmptyContentProperty); }
        set { SetValue(EmptyContentProperty, value); }
    }
}
