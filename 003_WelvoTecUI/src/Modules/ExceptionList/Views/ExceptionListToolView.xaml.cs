/*
 * Code-behind for the exception list tool window; the parameterless constructor loads the XAML,
 * and the other chains to it and then sets the given view model as DataContext.
 */
using WelvoTec.UI.Core.Mvvm.Docking;
using WelvoTec.UI.Modules.ExceptionList.Interfaces;

namespace WelvoTec.UI.Modules.ExceptionList.Views
{
    internal partial class ExceptionListToolView : ToolView
    {
        public ExceptionListToolView()
            => InitializeComponent();
        
        public ExceptionListToolView(IExceptionListToolViewModel viewModel) : this()
        {
            ArgumentNullException.ThrowIfNull(viewModel);

            DataContext = viewModel;
        }
    }
}
