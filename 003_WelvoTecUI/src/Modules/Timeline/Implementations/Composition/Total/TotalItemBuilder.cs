/*
 * Assembles the total timeline group from settings looked up by its group key and two sub-groups,
 * profiled then unprofiled, each made by its own TotalSubItemBuilder.
 */
using WelvoTec.UI.Modules.Timeline.Implementations.Items;
using WelvoTec.UI.Modules.Timeline.Interfaces.Composition;
using WelvoTec.UI.Modules.Timeline.Interfaces.Items;

namespace WelvoTec.UI.Modules.Timeline.Implementations.Composition.Total;

internal class TotalItemBuilder
{
    public required TotalItemKeys Keys { get; set; }

    public required string Name { get; set; }

    public string? Description { get; set; }

    public required ITimelineSettingsProvider SettingsProvider { get; set; }

    public required TotalSubItemBuilder ProfiledItem { get; set; }

    public required TotalSubItemBuilder UnprofiledItem { get; set; }

    /// <summary>
    /// Group settings are resolved before the children are built. The children are built and added
    /// to Items in profiled, then unprofiled order.
    /// </summary>
    public ITimelineItem CreateItem()
    {
        var groupSettings = SettingsProvider.GetGroupSettings(Keys.Group);

        return new TimelineGroup(Keys.Group, Name, groupSettings)
        {
            Description = Description,

            Items =
            {
                ProfiledItem.CreateItem(),
                UnprofiledItem.CreateItem()
            }
        };
    }
}
