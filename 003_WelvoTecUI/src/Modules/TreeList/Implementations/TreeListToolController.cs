using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Messaging;
using Microsoft.Extensions.DependencyInjection;
using WelvoTec.UI.Core.Mvvm.Docking;
using WelvoTec.UI.Core.Services.Interfaces;
using WelvoTec.UI.Modules.TreeList.Interfaces;

namespace WelvoTec.UI.Modules.TreeList.Implementations;

/// <summary>
/// Provides a base controller for tool implementations that process tree items.
/// </summary>
internal abstract class TreeListToolController : ObservableRecipient
{
    /// <summary>
    /// Initializes a new instance of the <see cref="TreeListToolController" /> class using the specified arguments.
    /// </summary>
    /// <param name="services">The service provider to get service instances from.</param>
    /// <param name="serviceKey">The service key to retrieve instances with.</param>
    protected TreeListToolController(IServiceProvider services, object serviceKey)
        : base(services.GetRequiredService<IMessenger>())
    {
        // The base constructor has already used services by the time this check runs, so a null
        // provider fails there first.
        Services = services ?? throw new ArgumentNullException(nameof(services));
        ServiceKey = serviceKey ?? throw new ArgumentNullException(nameof(serviceKey));
    }

    /// <summary>
    /// Gets the service provider to get service instances from.
    /// </summary>
    public IServiceProvider Services { get; }

    /// <summary>
    /// Gets the service key to retrieve instances with.
    /// </summary>
    public object ServiceKey { get; }

    /// <summary>
    /// Shows the specified tool view.
    /// </summary>
    /// <param name="view">The tool view to show.</param>
    protected void AddTool(ToolView view)
    {
        ArgumentNullException.ThrowIfNull(view);

        // Resolved on each call, not cached, so the docking service in use at call time receives
        // the view.
        Services.GetRequiredService<IDockingService>().ToolViews.Add(view);
    }

    /// <summary>
    /// Gets the required-keyed tree list item menu provider service.
    /// </summary>
    /// <returns>The tree list item menu provider service.</returns>
    protected virtual ITreeListItemMenuProvider GetItemMenuProvider()
    {
        // Keyed by ServiceKey so each tool family gets its own menu provider; throws if none is
        // registered for that key.
        return Services.GetRequiredKeyedService<ITreeListItemMenuProvider>(ServiceKey);
    }
}
