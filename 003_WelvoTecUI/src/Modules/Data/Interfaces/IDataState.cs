/*
 * Groups the session database with the time and thread filters that apply to it.
 */
using WelvoTec.UI.Modules.Session.Interfaces;

namespace WelvoTec.UI.Modules.Data.Interfaces;

interface IDataState
{
    ISessionDatabase Database { get; }
    ITimeFilter TimeFilter { get; }
    IThreadFilter ThreadFilter { get; }
}
