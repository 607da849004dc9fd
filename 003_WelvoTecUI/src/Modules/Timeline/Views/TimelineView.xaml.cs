/*
 * Code-behind for the timeline tool view. It is built either empty or around a timeline view
 * model, which becomes its DataContext.
 */
using JetBrains.Annotations;
using WelvoTec.UI.Core.Mvvm.Docking;
using WelvoTec.UI.Modules.Timeline.Interfaces;
using System;
using System.Windows;
using System.Windows.Controls;

namespace WelvoTec.UI.Modules.Timeline.Views
{
    /// <summary>
    /// Interaction logic for TimelineView.xaml
    /// </summary>
    partial class TimelineView : ToolView
    {
        public TimelineView()
        {
            InitializeComponent();
        }

        public TimelineView([NotNull] ITimelineViewModel viewModel)
            : this()
        {
            // Runs after the chained parameterless constructor has loaded the XAML. A null view
            // model throws before DataContext is set.
            ArgumentNullException.ThrowIfNull(viewModel, nameof(viewModel));
            DataContext = viewModel;
        }
    }
}
