/*
 * Assembles a call timeline group from two time items and an exception throw-count item, each made
 * by its own child builder when CreateItem runs.
 */
using WelvoTec.UI.Modules.Timeline.Implementations.Items;
using WelvoTec.UI.Modules.Timeline.Interfaces.Composition;
using WelvoTec.UI.Modules.Timeline.Interfaces.Items;

namespace WelvoTec.UI.Modules.Timeline.Implementations.Composition.Calls;

internal class CallItemBuilder
{
    public required CallItemKeys Keys { get; set; }

    public required string Name { get; set; }

    public string? Description { get; set; }

    public required ITimelineSettingsProvider SettingsProvider { get; set; }

    public required TimeItemBuilder TimeWithoutChildrenItem { get; set; }

    public required TimeItemBuilder TimeWithChildrenItem { get; set; }

    public required LineItemBuilder ExceptionThrowCountItem { get; set; }

    /// <summary>
    /// Resolves group settings by Keys.Group first, then adds the children in this order: time
    /// without children, time with children, throw count. With the keyed-service provider, an
    /// unregistered group key throws before any child is built.
    /// </summary>
    public ITimelineItem CreateItem()
    {
        var groupSettings = SettingsProvider.GetGroupSettings(Keys.Group);

        return new TimelineGroup(Keys.Group, Name, groupSettings)
        {
            Description = Description,

            Items =
            {
                TimeWithoutChildrenItem.CreateItem(),
                TimeWithChildrenItem.CreateItem(),
                ExceptionThrowCountItem.CreateItem(),
            }
        };
    }
}
