/*
 * Code-behind for the exception-context tool window, which loads its XAML and binds to the view
 * model.
 */
using WelvoTec.UI.Core.Mvvm.Docking;
using WelvoTec.UI.Modules.ExceptionContext.Interfaces;

namespace WelvoTec.UI.Modules.ExceptionContext.Views;

internal partial class ExceptionContextToolView : ToolView
{
    public ExceptionContextToolView()
    { 
        InitializeComponent();
    }

    /// <summary>
    /// Chains to the parameterless constructor so the XAML is loaded before DataContext is set.
    /// ActivatorUtilities calls this constructor with the view model.
    /// </summary>
    public ExceptionContextToolView(IExceptionContextToolViewModel viewModel)
        : this()
    {
        ArgumentNullException.ThrowIfNull(viewModel);

        DataContext = viewModel;
    }
}
