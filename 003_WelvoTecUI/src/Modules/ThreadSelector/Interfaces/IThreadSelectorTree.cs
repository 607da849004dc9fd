/*
 * Tree list tree for the thread selector. It carries the session database, time type, optional
 * snapshot bound, selected time range and search text. It also holds name and id highlighters,
 * shared state and the thread filter service. MaxItemSelectedTime is nullable, while
 * MaxItemTotalTime and TotalTime are not.
 */
using WelvoTec.Foundation.Common;
using WelvoTec.Shared;
using WelvoTec.UI.Core.Filtering;
using WelvoTec.UI.Core.Mvvm;
using WelvoTec.UI.Modules.Data.Interfaces;
using WelvoTec.UI.Modules.Session.Interfaces;
using WelvoTec.UI.Modules.TreeList.Interfaces;

namespace WelvoTec.UI.Modules.ThreadSelector.Interfaces;

internal interface IThreadSelectorTree : ITreeListTree
{
  ISessionDatabase Database { get; }
  ProfilerTimeType TimeType { get; }
  long? MaxSnapshotId { get; }
  Range<PreciseTimeSpan>? SelectedTimeRange { get; }
  string? SearchText { get; }
  IStringCaptureProvider NameHighlighter { get; }
  IStringCaptureProvider IdHighlighter { get; }
  PreciseTimeSpan? MaxItemSelectedTime { get; }
  PreciseTimeSpan MaxItemTotalTime { get; }
  PreciseTimeSpan TotalTime { get; }
  IStateContainer State { get; }
  IThreadFilterService ThreadFilterService { get; }
}
