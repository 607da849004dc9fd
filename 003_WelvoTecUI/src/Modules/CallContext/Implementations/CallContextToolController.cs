/*
 * Hosts the floating call-context tool window and fills it in response to ViewCallContextsMessage.
 * OnActivated creates the window once and subscribes to session database changes, which close the
 * window. Each message sets the window title to the call's name, replaces the grid's tree source
 * with one built for that database and call, and brings the window forward.
 */
using CommunityToolkit.Mvvm.Messaging;
using Microsoft.Extensions.DependencyInjection;
using WelvoTec.Foundation.Data.Calls;
using WelvoTec.UI.Core.Helpers;
using WelvoTec.UI.Modules.CallContext.Interfaces;
using WelvoTec.UI.Modules.CallContext.Messages;
using WelvoTec.UI.Modules.CallContext.Views;
using WelvoTec.UI.Modules.CallGrid.Implementations;
using WelvoTec.UI.Modules.Session.Interfaces;
using System;

namespace WelvoTec.UI.Modules.CallContext.Implementations;

internal class CallContextToolController : CallGridToolController, IRecipient<ViewCallContextsMessage>, ICallContextToolController
{
    /// <summary>
    /// Stays null until OnActivated has run, so messages that arrive earlier are ignored.
    /// </summary>
    private ICallContextToolViewModel? callContextList;

    public CallContextToolController(IServiceProvider services, object? serviceKey)
        : base(services, serviceKey)
    {
    }

    protected override void OnActivated()
    {
        base.OnActivated();

        CreateCallContextList();

        Services.GetRequiredService<ISessionService>()
            .AddPropertyChangedHandler(
                session => session.Database,
                SessionService_DatabaseChanged);
    }

    private void SessionService_DatabaseChanged(object? sender, System.ComponentModel.PropertyChangedEventArgs e)
    {
        // Closing on a database switch keeps the list from showing contexts from the previous
        // session.
        if (callContextList is not null)
        {
            callContextList.IsOpen = false;
        }
    }

    private void CreateCallContextList()
    {
        var toolBar = Services.GetRequiredService<ICallContextToolBarViewModel>();
        var callGrid = CreateGridViewModel();
        // Sorting by descending TimeWithChildren puts the most expensive contexts first.
        callGrid.SortDescriptions.AddDescending(nameof(CallContextItem.TimeWithChildren));

        var viewModel = ActivatorUtilities.CreateInstance<CallContextToolViewModel>(
            Services, toolBar, callGrid);

        viewModel.DockState = ActiproSoftware.Windows.Controls.Docking.DockingWindowState.Floating;
        viewModel.SerializationId = "CallContextList";
        viewModel.CanClose = true;

        var view = ActivatorUtilities.CreateInstance<CallContextToolView>(
            Services, viewModel);

        AddTool(view);

        callContextList = viewModel;
    }

    public void Receive(ViewCallContextsMessage message)
    {
        ArgumentNullException.ThrowIfNull(message);

        if (callContextList is null)
        {
            return;
        }

        // The call key is resolved to its name through the message's database, for use in the
        // window title.
        var callInfoProvider = new CallInfoProvider(message.Database.Objects);
        var callInfo = callInfoProvider.GetCallInfo(message.CallKey);

        callContextList.Title = string.Format(
            Strings.CallContextListTitle, callInfo.Name);

        var options = new CallContextOptions(message.Database, message.CallKey);

        // ActivatorUtilities takes the menu provider and options as given and resolves the
        // remaining constructor arguments from Services.
        callContextList.CallGrid.TreeSource = ActivatorUtilities.CreateInstance<CallContextTreeSource>(
            Services, GetItemMenuProvider(), options);

        callContextList.IsActive = true;
    }

    /// <summary>
    /// Explicit implementation that forwards the interface's IsActive to the base controller's
    /// property.
    /// </summary>
    bool ICallContextToolController.IsActive
    {
        get => base.IsActive;
        set => base.IsActive = value;
    }
}
