/*
 * Holds the current thread filter with change notification and creates filter builders bound to a
 * session database.
 */
using System.ComponentModel;
using WelvoTec.UI.Modules.Session.Interfaces;

namespace WelvoTec.UI.Modules.Data.Interfaces;

interface IThreadFilterService : INotifyPropertyChanged
{
    IThreadFilter ThreadFilter { get; set; }

    IThreadFilterBuilder CreateFilterBuilder(ISessionDatabase database);
}
