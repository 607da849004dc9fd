/*
 * Notifying service with a settable active flag and the current timeline theme.
 */
using System.ComponentModel;

namespace WelvoTec.UI.Modules.Timeline.Interfaces;

internal interface ITimelineThemeService : INotifyPropertyChanged
{
  bool IsActive { get; set; }
  ITimelineTheme Theme { get; }
}
