/*
 * Supplies tree list icons for three sources: a call's CallInfo, a ProfiledType and an exception
 * throw count. Each returns a sequence that may hold several icons or none.
 */
using WelvoTec.Foundation.Data.Calls;
using WelvoTec.Foundation.Data.Objects;
using WelvoTec.UI.Modules.TreeList.Interfaces;
using System.Collections.Generic;

namespace WelvoTec.UI.Modules.CallGrid.Interfaces;

internal interface ICallIconService
{
    IEnumerable<ITreeListIcon> GetCallIcons(CallInfo callInfo);

    IEnumerable<ITreeListIcon> GetTypeIcons(ProfiledType type);

    IEnumerable<ITreeListIcon> GetExceptionIcons(double exceptionThrowCount);
}
