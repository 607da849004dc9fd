/*
 * Code-behind for the mouse popup overlay. Its constructor only loads the XAML-defined content.
 */
using System.Windows;
using System.Windows.Controls;

namespace WelvoTec.UI.Modules.Timeline.Views
{
    /// <summary>
    /// Interaction logic for MousePopupOverlay.xaml
    /// </summary>
    partial class MousePopupOverlay : global::System.Windows.Controls.UserControl
    {
        public MousePopupOverlay()
        {
            this.InitializeComponent();
        }
    }
}
