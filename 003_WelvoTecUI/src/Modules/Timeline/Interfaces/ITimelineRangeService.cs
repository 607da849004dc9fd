/*
 * Maximum time and optional zoom bounds as doubles; PauseUpdates returns an IDisposable.
 */
using System.ComponentModel;

namespace WelvoTec.UI.Modules.Timeline.Interfaces;

internal interface ITimelineRangeService : INotifyPropertyChanged
{
  double MaximumTime { get; }
  double? ZoomBeginTime { get; set; }
  double? ZoomEndTime { get; set; }
  IDisposable PauseUpdates();
}
