/*
 * Code-behind for the call tree tool view, which loads its markup and can take a view model as its
 * data context.
 */
using System.Windows;
using WelvoTec.UI.Core.Mvvm.Docking;
using WelvoTec.UI.Modules.CallTree.Interfaces;

namespace WelvoTec.UI.Modules.CallTree.Views;

internal partial class CallTreeToolView : ToolView
{
	public CallTreeToolView()
	{
		InitializeComponent();
	}

	/// <summary>
	/// Chains to the parameterless constructor so the markup loads before DataContext is set.
	/// </summary>
	public CallTreeToolView(ICallTreeToolViewModel viewModel) : this()
	{
		ArgumentNullException.ThrowIfNull(viewModel, nameof(viewModel));
		DataContext = viewModel;
	}
}
