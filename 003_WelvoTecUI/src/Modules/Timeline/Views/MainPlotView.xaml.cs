/*
 * Code-behind for the main plot view. Its constructor only loads the XAML-defined content.
 */
using System.Windows;
using System.Windows.Controls;

namespace WelvoTec.UI.Modules.Timeline.Views
{
    /// <summary>
    /// Interaction logic for MainPlotView.xaml
    /// </summary>
    partial class MainPlotView : global::System.Windows.Controls.UserControl
    {
        public MainPlotView()
        {
            this.InitializeComponent();
        }
    }
}
