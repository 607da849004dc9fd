/*
 * Options that name a session database and an optional list of call tree node ids.
 */
using System.Collections.Generic;
using WelvoTec.UI.Modules.Session.Interfaces;

namespace WelvoTec.UI.Modules.ExceptionList.Interfaces;

interface IExceptionListOptions
{
    ISessionDatabase Database { get; }
    IList<long>? CallTreeNodeIds { get; }
}
