/*
 * Thread selector item that contributes to a thread filter builder.
 */
using WelvoTec.UI.Modules.Data.Interfaces;
using WelvoTec.UI.Modules.TreeList.Interfaces;

namespace WelvoTec.UI.Modules.ThreadSelector.Interfaces;

internal interface IThreadFilterItem : IThreadSelectorItem
{
  void BuildFilter(IThreadFilterBuilder filterBuilder);
}
