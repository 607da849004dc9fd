/*
 * Describes how a thread filter item looks and loads its children: icons, expansion, child limits
 * and labels. It includes an async child factory that takes the non-matching flag and the limit,
 * and a method that contributes to a filter builder.
 */
using WelvoTec.UI.Modules.Data.Interfaces;
using WelvoTec.UI.Modules.TreeList.Interfaces;

namespace WelvoTec.UI.Modules.ThreadSelector.Interfaces;

internal interface IThreadFilterItemStrategy
{
  IList<ITreeListIcon> Icons { get; }
  bool IsExpanded { get; }
  bool CanHaveChildren { get; }
  int ChildrenLimit { get; }
  bool ShowNonMatchingChildren { get; }
  string? ShowMoreChildrenName { get; }
  string? ShowNonMatchingChildrenName { get; }
  Task<IThreadSelectorItem[]> CreateChildrenAsync(bool showNonMatchingChildren, int childrenLimit, CancellationToken cancellationToken = default);
  void BuildFilter(IThreadFilterBuilder filterBuilder);
}
