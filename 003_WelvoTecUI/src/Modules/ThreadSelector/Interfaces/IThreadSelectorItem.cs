/*
 * Tree list item for the thread selector that refers to its tree and has an optional name, id,
 * selected time and total time.
 */
using WelvoTec.Foundation.Common;
using WelvoTec.UI.Modules.TreeList.Interfaces;

namespace WelvoTec.UI.Modules.ThreadSelector.Interfaces;

internal interface IThreadSelectorItem : ITreeListItem
{
  IThreadSelectorTree Tree { get; }
  string? Name { get; }
  int? Id { get; }
  PreciseTimeSpan? SelectedTime { get; }
  PreciseTimeSpan? TotalTime { get; }
}
