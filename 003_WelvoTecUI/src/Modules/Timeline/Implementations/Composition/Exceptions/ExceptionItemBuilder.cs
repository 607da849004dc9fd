/*
 * Assembles an exception timeline group from settings looked up by the group key and the single
 * throw-count line item made by its child builder.
 */
using WelvoTec.UI.Modules.Timeline.Implementations.Items;
using WelvoTec.UI.Modules.Timeline.Interfaces.Composition;
using WelvoTec.UI.Modules.Timeline.Interfaces.Items;

namespace WelvoTec.UI.Modules.Timeline.Implementations.Composition.Exceptions;

internal class ExceptionItemBuilder
{
    public required ExceptionItemKeys Keys { get; set; }

    public required string Name { get; set; }

    public string? Description { get; set; }

    public required ITimelineSettingsProvider SettingsProvider { get; set; }

    public required LineItemBuilder ThrowCountItem { get; set; }

    /// <summary>
    /// Group settings are resolved first, so a missing registration fails before the child's
    /// CreateItem runs.
    /// </summary>
    public ITimelineItem CreateItem()
    {
        var groupSettings = SettingsProvider.GetGroupSettings(Keys.Group);

        return new TimelineGroup(Keys.Group, Name, groupSettings)
        {
            Description = Description,

            Items =
            {
                ThrowCountItem.CreateItem(),
           }
        };
    }
}
