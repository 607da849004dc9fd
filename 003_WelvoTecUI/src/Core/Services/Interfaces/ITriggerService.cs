using System.ComponentModel;
using System.Threading;
using System.Threading.Tasks;
using WelvoTec.Foundation.Trigger;

namespace WelvoTec.UI.Core.Services.Interfaces;

/// <summary>
/// Creates clients to the trigger process. The overload without a TriggerPlatform leaves the
/// platform choice to the implementation, and PropertyChanged lets the UI follow
/// IsElevationConsentRequired.
/// </summary>
internal interface ITriggerService : INotifyPropertyChanged
{
    /// <summary>
    /// Gets a value indicating whether the application requires elevation to run.
    /// </summary>
    bool IsElevationConsentRequired { get; }

    #region Methods

    /// <summary>
    /// Asynchronously creates a client to the trigger process.
    /// </summary>
    Task<ITriggerProcessClient> CreateClientAsync(TriggerFlags flags = TriggerFlags.None, CancellationToken cancellationToken = default);
    
    /// <summary>
    /// Asynchronously creates a client to the trigger process.
    /// </summary>
    Task<ITriggerProcessClient> CreateClientAsync(TriggerPlatform platform, TriggerFlags flags = TriggerFlags.None, CancellationToken cancellationToken = default);
    
    #endregion
}
