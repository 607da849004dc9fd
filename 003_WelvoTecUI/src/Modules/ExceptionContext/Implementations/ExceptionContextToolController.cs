/*
 * Controls the exception-context document window. When activated, it creates one list view and
 * view model and keeps the view model in exceptionContextList. It then closes that list whenever
 * the session database changes. It also subscribes to ViewExceptionContextsMessage, and for each
 * message it looks up the exception description, sets the window title, and installs a fresh tree
 * source for that database and description. The list field is shared by the creation step, the
 * database handler and the message handler, and the latter two do nothing until the list exists.
 */
using System.ComponentModel;
using System.Reactive.Disposables;
using CommunityToolkit.Mvvm.Messaging;
using WelvoTec.Foundation.Data;
using WelvoTec.Foundation.Data.Entities;
using WelvoTec.Foundation.Data.Sql;
using WelvoTec.UI.Core.Helpers;
using WelvoTec.UI.Modules.ExceptionContext.Interfaces;
using WelvoTec.UI.Modules.ExceptionContext.Messages;
using WelvoTec.UI.Modules.ExceptionContext.Views;
using WelvoTec.UI.Modules.ExceptionGrid.Implementations;
using WelvoTec.UI.Modules.ExceptionGrid.Interfaces;
using WelvoTec.UI.Modules.Session.Interfaces;
using Microsoft.Extensions.DependencyInjection;

namespace WelvoTec.UI.Modules.ExceptionContext.Implementations;

internal class ExceptionContextToolController : ExceptionGridToolController, IExceptionContextToolController
{
    public ExceptionContextToolController(IServiceProvider services, object serviceKey)
        : base(services, serviceKey)
    {
    }

    /// <summary>
    /// Set at the end of CreateExceptionContextList and only read after that point.
    /// </summary>
    private IExceptionContextToolViewModel? exceptionContextList;
    /// <summary>
    /// Holds the message subscription created in OnActivated.
    /// </summary>
    private readonly CompositeDisposable disposables = new();

    /// <summary>
    /// An explicit interface implementation that forwards to the base IsActive, so the module can
    /// switch the controller on through IExceptionContextToolController.
    /// </summary>
    bool IExceptionContextToolController.IsActive
    {
        get => base.IsActive;
        set => base.IsActive = value;
    }

    protected override void OnActivated()
    {
        base.OnActivated();

        // The list is created before the handlers are attached, so both handlers find a non-null
        // list.
        CreateExceptionContextList();

        Services.GetRequiredService<ISessionService>().AddPropertyChangedHandler(s => s.Database, SessionService_DatabaseChanged);

        // Each ViewExceptionContextsMessage on the messenger goes to ViewExceptionContextsAsync,
        // together with a cancellation token.
        disposables.Add(Messenger.CreateObservable<ViewExceptionContextsMessage>().DoLatest(ViewExceptionContextsAsync).Subscribe());
    }

    private void SessionService_DatabaseChanged(object? sender, PropertyChangedEventArgs e)
    {
        // The tree source builds trees only for the database it was given, so after a switch the
        // list is closed instead of being left tied to the old database.
        if (exceptionContextList is not null)
            exceptionContextList.IsOpen = false;
    }

    private void CreateExceptionContextList()
    {
        var toolBarViewModel = Services.GetRequiredService<IExceptionContextToolBarViewModel>();
        var exceptionGridViewModel = CreateGridViewModel(null);
        // Rows are sorted by throw count, highest first.
        exceptionGridViewModel.SortDescriptions.AddDescending(nameof(ExceptionContextItem.ThrowCount));

        var viewModel = ActivatorUtilities.CreateInstance<ExceptionContextToolViewModel>(Services, toolBarViewModel, exceptionGridViewModel);
        viewModel.DockState = ActiproSoftware.Windows.Controls.Docking.DockingWindowState.Document;
        // Matches the "ExceptionContextList" name the module uses for this list's settings.
        viewModel.SerializationId = "ExceptionContextList";
        viewModel.CanClose = true;

        var view = ActivatorUtilities.CreateInstance<ExceptionContextToolView>(Services, viewModel);
        // The view is built by ActivatorUtilities and gets the view model as its constructor
        // argument.
        AddTool(view);

        exceptionContextList = viewModel;
    }

    private async Task ViewExceptionContextsAsync(ViewExceptionContextsMessage message, CancellationToken cancellationToken)
    {
        ArgumentNullException.ThrowIfNull(message);

        if (exceptionContextList is null)
            return;

        // First() throws if no ExceptionDescriptions row has this id, so the message must carry an
        // id that exists in that database.
        var description = (await message.Database.ExecuteQueryAsync<ExceptionDescriptionRow>(
            "select * from ExceptionDescriptions where Id = @Id",
            new { Id = message.ExceptionDescriptionId }, cancellationToken)).First();

        string exceptionTypeName;

        // A description without a type instance is titled with the "unknown exception" string
        // instead of a type name.
        if (description.TypeInstanceId is not null)
            exceptionTypeName = message.Database.Objects.TypeInstances[description.TypeInstanceId.Value].TypeDefinition.Name;
        else
            exceptionTypeName = Strings.UnknownException;

        exceptionContextList.Title = string.Format(Strings.ExceptionContextListTitle, exceptionTypeName);

        var options = new ExceptionContextOptions(message.Database, message.ExceptionDescriptionId);

        // Every message replaces the whole tree source with one bound to the message's database
        // and description.
        exceptionContextList.ExceptionGrid.TreeSource = ActivatorUtilities.CreateInstance<ExceptionContextTreeSource>(Services, GetItemMenuProvider(), options);
        // Activating the window brings the list forward after its content has been replaced.
        exceptionContextList.IsActive = true;
    }
}
