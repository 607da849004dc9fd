using System;

namespace WelvoTec.UI.Core.Services.Interfaces;

/// <summary>
/// Defines a service for deferring actions until a future time.
/// </summary>
internal interface IDeferService
{
    /// <summary>
    /// Defers the specified action until <see cref="Execute"/> is called.
    /// </summary>
    void Defer(Action action);

    /// <summary>
    /// Executes all deferred actions.
    /// </summary>
    void Execute();
}
