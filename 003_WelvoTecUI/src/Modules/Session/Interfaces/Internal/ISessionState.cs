/*
 * The shared session state passed to the session services, holding the new, open, close, save,
 * start, stop and helper services, a bindable lock, the current database source and an optional
 * profiler session.
 */
using System.ComponentModel;
using WelvoTec.Foundation.Session;
using WelvoTec.UI.Core.Mvvm;

namespace WelvoTec.UI.Modules.Session.Interfaces.Internal;

interface ISessionState : INotifyPropertyChanged
{
    ISessionNewService NewService { get; }
    ISessionOpenService OpenService { get; }
    ISessionCloseService CloseService { get; }
    ISessionSaveService SaveService { get; }
    ISessionStartService StartService { get; }
    ISessionStopService StopService { get; }
    ISessionHelperService HelperService { get; }

    IBindableLock Lock { get; }
    ISessionDatabaseSource DatabaseSource { get; set; }
    ProfilerSession? ProfilerSession { get; set; }
}
