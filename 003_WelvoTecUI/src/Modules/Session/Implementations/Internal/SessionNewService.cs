/*
 * Starts a new profiling session from a UI command. The command is enabled while the session lock
 * is free and the product is activated. Running it takes the lock and hands over to the start
 * service with no preset options.
 */
namespace WelvoTec.UI.Modules.Session.Implementations.Internal;

using System.Windows.Input;
using WelvoTec.UI.Core.Helpers;
using WelvoTec.UI.Modules.Activation.Interfaces;
using WelvoTec.UI.Modules.Session.Interfaces;
using WelvoTec.UI.Modules.Session.Interfaces.Internal;

internal class SessionNewService : ISessionNewService
{
    private readonly IActivationService activationService;

    public SessionNewService(IActivationService activationService)
    {
        this.activationService = activationService ?? throw new ArgumentNullException(nameof(activationService));
    }

    public ICommand CreateNewCommand(ISessionState state)
    {
        ArgumentNullException.ThrowIfNull(state);

        // IsActivated is observed on the activation service itself, so activating the product
        // enables the command even when no session state changes.
        return CommandHelper.CreateCommand(() => NewAsync(state) ,() => state.Lock.IsLocked == false && activationService.IsActivated).ObservesProperty(state, state => state.Lock.IsLocked).ObservesProperty(activationService, state => state.IsActivated);
    }

    public async Task<SessionOperationResult> NewAsync(ISessionState state, CancellationToken cancellationToken = default)
    {
        ArgumentNullException.ThrowIfNull(state);

        // The session lock is held for the whole start, so other lock-dependent commands stay
        // disabled meanwhile. Null options open the configurator first.
        using var _ = await state.Lock.LockAsync(cancellationToken);
        return await state.StartService.TryStartAsync(state, sessionOptions: null, cancellationToken);
    }
}
