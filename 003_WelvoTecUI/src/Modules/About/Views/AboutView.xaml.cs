using System.Windows;
using WelvoTec.UI.Core.Mvvm;
using WelvoTec.UI.Modules.About.Interfaces;

namespace WelvoTec.UI.Modules.About.Views;

/// <summary>
/// Interaction logic for AboutView.xaml
/// </summary>
internal partial class AboutView : DialogView
{
	/// <summary>
	/// Initializes a new instance of the <see cref="AboutView"/> class.
	/// </summary>
	public AboutView()
	{
		// The parameterless constructor is kept so the view can still be built without a view
		// model; the other constructor chains into it.
		InitializeComponent();
	}

	/// <summary>
	/// Initializes a new instance of the <see cref="AboutView"/> class.
	/// </summary>
	/// <param name="viewModel">The view model.</param>
	/// <exception cref="ArgumentNullException">
	/// Thrown when <paramref name="viewModel"/> is <see langword="null" />.
	/// </exception>
	public AboutView(IAboutViewModel viewModel) : this()
	{
		ArgumentNullException.ThrowIfNull(viewModel);
		// The view model is assigned after InitializeComponent so XAML bindings resolve against
		// it.
		DataContext = viewModel;
	}
}
