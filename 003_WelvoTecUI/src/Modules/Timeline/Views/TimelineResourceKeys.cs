/*
 * Resource keys for timeline icons. Each is a ComponentResourceKey on this type whose id is the
 * property name, supplied by CallerMemberName, for example "CollapsedGroupIcon".
 */
using System.Windows;
using System.Runtime.CompilerServices;

namespace WelvoTec.UI.Modules.Timeline.Views
{
    static class TimelineResourceKeys
    {
        private static ResourceKey CreateResourceKey([CallerMemberName] string? id = null) =>
            new ComponentResourceKey(typeof(TimelineResourceKeys), id);

        public static ResourceKey CollapsedGroupIcon { get; } = CreateResourceKey();
        public static ResourceKey ExpandedGroupIcon { get; } = CreateResourceKey();
        public static ResourceKey VisualizationIcon { get; } = CreateResourceKey();
    }
}
