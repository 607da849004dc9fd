/*
 * Wraps a trigger manager: it forwards client creation to it and mirrors its elevation consent
 * flag as a bindable property. Changes reported by the manager are copied on the UI thread, so
 * property change notifications are raised there.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using WelvoTec.Foundation.Trigger;
using WelvoTec.UI.Core.Services.Interfaces;

namespace WelvoTec.UI.Core.Services.Implementations
{
    /// <summary>
    /// Provides access to the trigger process.
    /// </summary>
    internal class TriggerService : ObservableObject, ITriggerService
    {
        private readonly ITriggerManager triggerManager;
        private readonly IDispatcherService dispatcherService;
        private bool isElevationConsentRequired;

        /// <summary>
        /// Initializes a new instance of the <see cref="TriggerService"/> class.
        /// </summary>
        /// <param name="triggerManager">The trigger manager.</param>
        /// <param name="dispatcherService">The dispatcher service.</param>
        /// <exception cref="ArgumentNullException"><paramref name="triggerManager"/> is <see langword="null"/>.</exception>
        /// <exception cref="ArgumentNullException"><paramref name="dispatcherService"/> is <see langword="null"/>.</exception>
        public TriggerService(ITriggerManager triggerManager, IDispatcherService dispatcherService)
        {
            this.triggerManager = triggerManager ?? throw new ArgumentNullException(nameof(triggerManager));
            this.dispatcherService = dispatcherService ?? throw new ArgumentNullException(nameof(dispatcherService));
            // The handler is attached before the initial value is read, so a change that happens
            // between the two steps is still picked up by the handler.
            triggerManager.ElevationConsentChanged += this.TriggerManager_ElevationConsentChanged;
            this.isElevationConsentRequired = triggerManager.IsElevationConsentRequired;
        }

        private async void TriggerManager_ElevationConsentChanged(object? sender, EventArgs e)
        {
            // The value is read when the UI thread runs the delegate, not when the event was
            // raised, so quick successive changes end on the latest value. SetProperty raises no
            // notification when the value is unchanged.
            await this.dispatcherService.InvokeOnUIThreadAsync(() => this.IsElevationConsentRequired = this.triggerManager.IsElevationConsentRequired);
        }
        
        /// <inheritdoc/>
        public async Task<ITriggerProcessClient> CreateClientAsync(TriggerFlags flags = TriggerFlags.None, CancellationToken cancellationToken = default)
        {
            // Both overloads pass their arguments through unchanged; the second overload also
            // names a specific platform.
            return await this.triggerManager.CreateClientAsync(flags, cancellationToken);
        }

        /// <inheritdoc/>
        public async Task<ITriggerProcessClient> CreateClientAsync(TriggerPlatform platform, TriggerFlags flags = TriggerFlags.None, CancellationToken cancellationToken = default)
        {
            return await this.triggerManager.CreateClientAsync(platform, flags, cancellationToken);
        }

        /// <inheritdoc/>
        public bool IsElevationConsentRequired { get => this.isElevationConsentRequired; private set => SetProperty(ref this.isElevationConsentRequired, value); }
    }
}
