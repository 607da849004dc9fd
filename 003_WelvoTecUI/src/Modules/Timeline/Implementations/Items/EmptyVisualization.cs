using WelvoTec.UI.Modules.Session.Interfaces;
using WelvoTec.UI.Modules.Timeline.Interfaces.Items;

namespace WelvoTec.UI.Modules.Timeline.Implementations.Items;

/// <summary>
/// Represents an empty timeline visualization.
/// </summary>
/// <remarks>
/// This visualizer serves as placeholder if no data was captured in the current session.
/// </remarks>
/// <param name="key">The unique key of the visualization.</param>
/// <param name="name">The display name of the visualization.</param>
/// <param name="settings">The settings for the visualization.</param>
internal class EmptyVisualization(string key, string name, ITimelineVisualizationSettings settings) : TimelineVisualization(key, name, settings) { }
