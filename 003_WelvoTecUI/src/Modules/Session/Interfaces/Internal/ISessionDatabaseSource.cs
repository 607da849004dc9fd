/*
 * A change-notifying, asynchronously disposable holder of a profiler database and its session
 * database view, with temporary and completed flags and an async call that pauses access and
 * returns a disposable.
 */
using System;
using System.ComponentModel;
using System.Threading;
using System.Threading.Tasks;
using WelvoTec.Foundation.Data;

namespace WelvoTec.UI.Modules.Session.Interfaces.Internal;

interface ISessionDatabaseSource : INotifyPropertyChanged, IAsyncDisposable
{
    bool IsTemporary { get; set; }

    bool IsCompleted { get; set; }

    ProfilerDatabase? ProfilerDatabase { get; set; }
    ISessionDatabase? SessionDatabase { get; }

    Task<IDisposable> PauseAccessAsync(CancellationToken cancellationToken = default);
}
