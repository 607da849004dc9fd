/*
 * Assembles one total sub-group, profiled or unprofiled, from its group settings, an elapsed-time
 * item and an exception throw-count item.
 */
using WelvoTec.UI.Modules.Timeline.Implementations.Items;
using WelvoTec.UI.Modules.Timeline.Interfaces.Composition;
using WelvoTec.UI.Modules.Timeline.Interfaces.Items;

namespace WelvoTec.UI.Modules.Timeline.Implementations.Composition.Total;

internal class TotalSubItemBuilder
{
    public required TotalSubItemKeys Keys { get; set; }

    public required string Name { get; set; }

    public string? Description { get; set; }

    public required ITimelineSettingsProvider SettingsProvider { get; set; }

    public required TimeItemBuilder ElapsedTimeItem { get; set; }

    public required LineItemBuilder ExceptionThrowCountItem { get; set; }

    /// <summary>
    /// Settings are looked up by Keys.Group, such as "Total.Profiled". The elapsed-time item is
    /// then added before the throw-count item.
    /// </summary>
    public ITimelineItem CreateItem()
    {
        var groupSettings = SettingsProvider.GetGroupSettings(Keys.Group);

        return new TimelineGroup(Keys.Group, Name, groupSettings)
        {
            Description = Description,

            Items =
            {
                ElapsedTimeItem.CreateItem(),
                ExceptionThrowCountItem.CreateItem()
            }
        };
    }
}
