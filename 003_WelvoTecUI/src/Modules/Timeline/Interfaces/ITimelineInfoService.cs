/*
 * Notifies whether a session is present and what its optional start time is.
 */
using System.ComponentModel;

namespace WelvoTec.UI.Modules.Timeline.Interfaces;

internal interface ITimelineInfoService : INotifyPropertyChanged
{
  bool HasSession { get; }
  DateTimeOffset? SessionStartTime { get; }
}
