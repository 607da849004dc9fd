/*
 * Declares the timeline's item tree model. Each ITimelineItem is a bindable node with a key, a
 * parent, a child list, an index and a nullable context that exposes plots. Group and
 * visualization settings are small bindable flags.
 */
using System.ComponentModel;
using System.Windows;

namespace WelvoTec.UI.Modules.Timeline.Interfaces.Items;

internal interface ITimelineGroupSettings : INotifyPropertyChanged
{
    bool IsExpanded { get; set; }
}

internal interface ITimelineItem : INotifyPropertyChanged
{
    string Key { get; }
    string Name { get; }
    string Description { get; }
    ResourceKey Icon { get; }
    /// <summary>
    /// Because IsChecked is nullable, an item has a third, null state, unlike the plain bool in
    /// ITimelineVisualizationSettings.
    /// </summary>
    bool? IsChecked { get; set; }
    bool IsExpanded { get; set; }
    int Index { get; set; }
    ITimelineItem? Parent { get; set; }
    IList<ITimelineItem> Items { get; }
    ITimelineItemContext? Context { get; }

    void Attach(ITimelineItemContext context);
    void Detach();
}

internal interface ITimelineItemContext
{
    IReadOnlyList<ITimelinePlot> Plots { get; }
}

internal interface ITimelineVisualizationSettings : INotifyPropertyChanged
{
    bool IsChecked { get; set; }
}
