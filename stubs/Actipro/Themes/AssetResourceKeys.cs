// Stand-in for ActiproSoftware's theme asset resource keys: keys that a theme's resource
// dictionary can fill (the stand-in ships no theme dictionaries).
using System.Windows;

namespace ActiproSoftware.Windows.Themes;

public static class AssetResourceKeys
{
    public static ComponentResourceKey ChartBackgroundNormalBrushKey { get; } = new(typeof(AssetResourceKeys), nameof(ChartBackgroundNormalBrushKey));

    public static ComponentResourceKey ChartAxisTickMajorForegroundNormalBrushKey { get; } = new(typeof(AssetResourceKeys), nameof(ChartAxisTickMajorForegroundNormalBrushKey));

    public static ComponentResourceKey ChartAxisTickMinorForegroundNormalBrushKey { get; } = new(typeof(AssetResourceKeys), nameof(ChartAxisTickMinorForegroundNormalBrushKey));
}
