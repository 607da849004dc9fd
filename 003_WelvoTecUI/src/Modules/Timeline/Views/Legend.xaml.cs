/*
 * Code-behind for the legend control. Its constructor only loads the XAML-defined content.
 */
using System.Windows;
using System.Windows.Controls;

namespace WelvoTec.UI.Modules.Timeline.Views
{
    /// <summary>
    /// Interaction logic for Legend.xaml
    /// </summary>
    partial class Legend : global::System.Windows.Controls.UserControl
    {
        public Legend()
        {
            this.InitializeComponent();
        }
    }
}
