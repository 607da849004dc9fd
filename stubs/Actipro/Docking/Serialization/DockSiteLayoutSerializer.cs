// Stand-in for ActiproSoftware's DockSiteLayoutSerializer: saves the tool windows' state (one
// "serializationId|isOpen|state" line each) and restores it onto the windows with the same id.
namespace ActiproSoftware.Windows.Controls.Docking.Serialization;

public class DockSiteLayoutSerializer
{
    /// <summary>
    /// This stub never reads this setting and always saves only the tool windows; in Actipro it
    /// chooses which kinds of windows the layout includes.
    /// </summary>
    public DockSiteSerializationBehavior SerializationBehavior { get; set; }

    public event EventHandler<DockingWindowDeserializingEventArgs>? DockingWindowDeserializing;

    public string SaveToString(DockSite dockSite)
    {
        ArgumentNullException.ThrowIfNull(dockSite);
        return string.Join("\n", dockSite.ToolWindows
            .Where(w => !string.IsNullOrEmpty(w.SerializationId))
            .Select(w => $"{w.SerializationId}|{w.IsOpen}|{w.State}"));
    }

    public void LoadFromString(string layout, DockSite dockSite)
    {
        ArgumentNullException.ThrowIfNull(layout);
        ArgumentNullException.ThrowIfNull(dockSite);
        foreach (var parts in layout.Split('\n', StringSplitOptions.RemoveEmptyEntries).Select(l => l.Split('|')))
        {
            if (parts.Length == 3
                && bool.TryParse(parts[1], out var isOpen)
                && Enum.TryParse<DockingWindowState>(parts[2], out var state)
                && dockSite.ToolWindows.FirstOrDefault(w => w.SerializationId == parts[0]) is { } window)
            {
                DockingWindowDeserializing?.Invoke(this, new DockingWindowDeserializingEventArgs(window));
                window.SetCurrentValue(DockingWindow.StateProperty, state);
                window.SetCurrentValue(DockingWindow.IsOpenProperty, isOpen);
            }
        }
    }
}
