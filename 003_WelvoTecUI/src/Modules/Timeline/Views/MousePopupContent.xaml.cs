/*
 * Code-behind for the mouse popup content. Its constructor only loads the XAML-defined content.
 */
using System.Windows;
using System.Windows.Controls;

namespace WelvoTec.UI.Modules.Timeline.Views
{
    /// <summary>
    /// Interaction logic for MousePopupContent.xaml
    /// </summary>
    partial class MousePopupContent : global::System.Windows.Controls.UserControl
    {
        public MousePopupContent()
        {
            this.InitializeComponent();
        }
    }
}
