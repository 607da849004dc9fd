/*
 * Returns item settings of type T for a string key; the result may be null or default.
 */
namespace WelvoTec.UI.Modules.Timeline.Interfaces.Composition;

internal interface ITimelineSettingsProvider
{
  T? GetItemSettings<T>(string key);
}
