/*
 * The static constructor registers a class handler for Click on every Button in the process, not
 * just those in this window.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using ActiproSoftware.Windows.Controls.Bars;

namespace WelvoTec.UI.Modules.Shell.Views;

partial class ShellWindow : RibbonWindow
{
	static ShellWindow()
	{
		EventManager.RegisterClassHandler(
			typeof(Button),
			ButtonBase.ClickEvent,
			new RoutedEventHandler(ButtonClickHandler));
	}

	public ShellWindow()
	{
		InitializeComponent();
	}

	public ShellWindow(ShellView view) : this()
	{
		Content = view ?? throw new ArgumentNullException(nameof(view));
	}

	private static void ButtonClickHandler(object sender, RoutedEventArgs e)
	{
		if (sender is Button button)
		{
			// A clicked default or cancel button takes focus, so the previously focused control
			// loses focus.
			if (button.IsDefaulted || button.IsCancel)
			{
				button.Focus();
			}
		}
	}
}
