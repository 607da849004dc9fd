/*
 * Lists the four time display choices held by IGlobalSettings.DisplayTimeFormat.
 */
namespace WelvoTec.UI.Core.Common;

internal enum ProfilerTimeFormat
{
    Percent,
    Ticks,
    Milliseconds,
    Seconds
}
