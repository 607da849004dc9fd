/*
 * User-scoped layout settings for the timeline, stored through the System.Configuration settings
 * indexer: legend width, overview plot height, and the item selector's width and height. Each
 * property reads and writes the entry of the same name and casts it to double. The
 * DefaultSettingValue attribute gives the value used when no user value is saved: 340, 30, 250 and
 * 350 respectively.
 */
using WelvoTec.UI.Core.Settings;
using WelvoTec.UI.Modules.Timeline.Interfaces;

namespace WelvoTec.UI.Modules.Timeline.Implementations
{
    internal class TimelineSettings : ApplicationSettings, ITimelineSettings
    {
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("340")]
        public double LegendWidth
        {
            get
            {
                // The indexer key must match the property name for the attribute default to apply,
                // and the cast expects a boxed double.
                return ((double)(this["LegendWidth"]));
            }
            set
            {
                this["LegendWidth"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("30")]
        public double OverviewPlotHeight
        {
            get
            {
                return ((double)(this["OverviewPlotHeight"]));
            }
            set
            {
                this["OverviewPlotHeight"] = value;
            }
        }


        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("250")]
        public double ItemSelectorWidth
        {
            get
            {
                return ((double)(this["ItemSelectorWidth"]));
            }
            set
            {
                this["ItemSelectorWidth"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("350")]
        public double ItemSelectorHeight
        {
            get
            {
                return ((double)(this["ItemSelectorHeight"]));
            }
            set
            {
                this["ItemSelectorHeight"] = value;
            }
        }
    }
}
