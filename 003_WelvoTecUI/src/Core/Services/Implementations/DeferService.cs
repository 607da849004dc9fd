/*
 * Collects actions and runs them later as one batch: Defer queues an action and schedules a
 * DeferredOperation bound to Execute, and Execute runs the queued actions in the order they were
 * added.
 */
using WelvoTec.UI.Core.Common;
using WelvoTec.UI.Core.Services.Interfaces;

namespace WelvoTec.UI.Core.Services.Implementations;

internal class DeferService : IDeferService
{
    private readonly List<Action> actions = new();
    private readonly DeferredOperation executeOperation;

    public DeferService()
    {
        executeOperation = new DeferredOperation(Execute);
    }

    public void Defer(Action action)
    {
        ArgumentNullException.ThrowIfNull(action);

        actions.Add(action);
        executeOperation.Schedule();
    }

    public void Execute()
    {
        // The list is copied and cleared before running, so an action deferred from inside a
        // running action joins the next batch instead of changing the list being iterated.
        var actions = this.actions.ToList();
        this.actions.Clear();

        foreach (var action in actions)
        {
            action();
        }
    }
}
