/*
 * Code-behind for the overview plot view. Its constructor only loads the XAML-defined content.
 */
using System.Windows;
using System.Windows.Controls;

namespace WelvoTec.UI.Modules.Timeline.Views
{
    /// <summary>
    /// Interaction logic for OverviewPlotView.xaml
    /// </summary>
    partial class OverviewPlotView : global::System.Windows.Controls.UserControl
    {
        public OverviewPlotView()
        {
            this.InitializeComponent();
        }
    }
}
