using System;
using System.Threading;
using System.Threading.Tasks;

namespace WelvoTec.UI.Core.Services.Interfaces;

/// <summary>
/// Defines a service for creating timers. 
/// </summary>
internal interface ITimerService
{
    /// <summary>
    /// Creates a new <see cref="ITimer"/> using the specified interval and tick action.
    /// </summary>
    ITimer CreateTimer(TimeSpan interval, Action tickAction);

    /// <summary>
    /// Creates a new <see cref="ITimer"/> using the specified interval and tick action. 
    /// </summary>
    ITimer CreateTimer(TimeSpan interval, Func<CancellationToken, Task> tickAction);
}
