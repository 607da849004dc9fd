/*
 * Code-behind for the ribbon's application button; it adds a way to close its popup menu from
 * code.
 */
using ActiproSoftware.Windows;
using WelvoTec.UI.Modules.Ribbon.Interfaces;

namespace WelvoTec.UI.Modules.Ribbon.Views;

/// <summary>
/// Interaction logic for ApplicationButton.xaml
/// </summary>
internal partial class ApplicationButton : ActiproSoftware.Windows.Controls.Bars.RibbonApplicationButton
{
    public ApplicationButton()
    {
        InitializeComponent();
    }

    /// <summary>
    /// Closes the menu by clearing IsPopupOpen.
    /// </summary>
    public void ClosePopup()
    {
        IsPopupOpen = false;
    }
}
