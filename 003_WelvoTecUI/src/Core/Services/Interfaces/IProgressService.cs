using WelvoTec.UI.Core.Collections;
using WelvoTec.UI.Core.Mvvm;

namespace WelvoTec.UI.Core.Services.Interfaces;

/// <summary>
/// Defines a service for tracking progress operations.
/// </summary>
internal interface IProgressService
{
    /// <summary>
    /// Gets a read-only collection of active progress operations.
    /// </summary>
    IReadOnlyBindableList<IProgressInfo> Operations { get; }

    /// <summary>
    /// Adds an <see cref="IProgressInfo"/> to the collection of operations to show in the UI.
    /// </summary>
    IDisposable ShowProgress(IProgressInfo progress);
}
