/*
 * Hosts a DialogView as a window's content; the second constructor loads the XAML first, then sets
 * the view.
 */
using System.Windows;
using WelvoTec.UI.Core.Mvvm;

namespace WelvoTec.UI.Core.Services.Views;

/// <summary>
/// Interaction logic for DialogWindow.xaml
/// </summary>
internal partial class DialogWindow : Window
{
	public DialogWindow()
	{
		InitializeComponent();
	}

	public DialogWindow(DialogView view)
		: this()
	{
		Content = view ?? throw new ArgumentNullException(nameof(view));
	}
}
