/*
 * Builds and manages two docked exception list tools. The main list gets a tree source without
 * options, while the closable contextual list is re-pointed at a set of call tree nodes each time
 * a ViewExceptionsMessage is received. Both lists are created on activation through CreateList,
 * each with its own settings key, a new toolbar, a grid sorted by descending throw count, and a
 * view passed to AddTool. When the session database changes, the main list's search is reset and
 * the contextual list is closed, because its node ids belong to the old database.
 */
using System.ComponentModel;
using ActiproSoftware.Windows.Data.Filtering;
using CommunityToolkit.Mvvm.Messaging;
using Microsoft.Extensions.DependencyInjection;
using WelvoTec.UI.Core.Helpers;
using WelvoTec.UI.Modules.ExceptionGrid.Implementations;
using WelvoTec.UI.Modules.ExceptionList.Interfaces;
using WelvoTec.UI.Modules.ExceptionList.Messages;
using WelvoTec.UI.Modules.ExceptionList.Views;
using WelvoTec.UI.Modules.Session.Interfaces;
using WelvoTec.UI.Modules.TreeList.Interfaces;

namespace WelvoTec.UI.Modules.ExceptionList.Implementations
{
    internal class ExceptionListToolController : ExceptionGridToolController, IExceptionListToolController, IRecipient<ViewExceptionsMessage>
    {
        /// <summary>
        /// These keys select each list's own grid settings and must be the same objects used when
        /// those settings were registered.
        /// </summary>
        readonly object mainExceptionListServiceKey;
        readonly object contextualExceptionListServiceKey;
        /// <summary>
        /// Both lists stay null until OnActivated, so Receive and the database handler check for
        /// null before using them.
        /// </summary>
        IExceptionListToolViewModel? mainExceptionList = null;
        IExceptionListToolViewModel? contextualExceptionList = null;

        public ExceptionListToolController(IServiceProvider services, object serviceKey, object mainExceptionListServiceKey, object contextualExceptionListServiceKey) : base(services, serviceKey)
        {
            this.mainExceptionListServiceKey = mainExceptionListServiceKey ?? throw new ArgumentNullException(nameof(mainExceptionListServiceKey));
            this.contextualExceptionListServiceKey = contextualExceptionListServiceKey ?? throw new ArgumentNullException(nameof(contextualExceptionListServiceKey));
        }

        protected override void OnActivated()
        {
            base.OnActivated();
            CreateMainExceptionList();
            CreateContextualExceptionList();

            // The handler is hooked only after both lists exist, so a database change always finds
            // them built.
            Services.GetRequiredService<ISessionService>().AddPropertyChangedHandler(s => s.Database, SessionService_DatabaseChanged);
        }

        void SessionService_DatabaseChanged(object? sender, PropertyChangedEventArgs e)
        {
            mainExceptionList?.ToolBar.Reset();

            // The list is closed rather than emptied, because its tree source still refers to
            // nodes of the previous database.
            if (contextualExceptionList is not null)
                contextualExceptionList.IsOpen = false;
        }

        IExceptionListToolViewModel CreateList(object serviceKey)
        {
            var toolBar = Services.GetRequiredService<IExceptionListToolBarViewModel>();
            var exceptionGrid = CreateGridViewModel(serviceKey);

            // Sorting by descending ThrowCount puts the most frequently thrown exceptions first.
            exceptionGrid.SortDescriptions.AddDescending(nameof(ExceptionGridItem.ThrowCount));

            var viewModel = ActivatorUtilities.CreateInstance<ExceptionListToolViewModel>(Services, toolBar, exceptionGrid);

            viewModel.DockState = ActiproSoftware.Windows.Controls.Docking.DockingWindowState.Docked;

            // The view takes the view model as its DataContext, which binds the tool window to it.
            var view = ActivatorUtilities.CreateInstance<ExceptionListToolView>(Services, viewModel);

            AddTool(view);

            return viewModel;
        }

        void CreateMainExceptionList()
        {
            var exceptionList = CreateList(mainExceptionListServiceKey);

            exceptionList.SerializationId = "MainExceptionList";
            exceptionList.Title = Strings.Exceptions;
            exceptionList.IsOpenByDefault = true;
            exceptionList.Index = 3;
            // Only the main list gets a tree source here; the contextual list has none until the
            // first message arrives.
            exceptionList.ExceptionGrid.TreeSource = CreateTreeSource();

            mainExceptionList = exceptionList;
        }

        void CreateContextualExceptionList()
        {
            var exceptionList = CreateList(contextualExceptionListServiceKey);

            exceptionList.SerializationId = "ContextualExceptionList";
            exceptionList.CanClose = true;

            contextualExceptionList = exceptionList;
        }

        public void Receive(ViewExceptionsMessage message)
        {
            if (contextualExceptionList is null)
                return;

            // The message title is inserted into the localized contextual title format.
            contextualExceptionList.Title = string.Format(Strings.ContextualExceptionListTitle, message.Title);
            contextualExceptionList.ExceptionGrid.TreeSource = CreateTreeSource(new ExceptionListOptions(message.Database, message.CallTreeNodeIds));

            // Reset clears any search left over from the previous context before the tool is
            // marked active.
            contextualExceptionList.ToolBar.Reset();
            contextualExceptionList.IsActive = true;
        }

        ITreeListTreeSource CreateTreeSource(IExceptionListOptions? options = null)
        {
            // The item menu provider and options are passed to the ExceptionListTreeSource
            // constructor; options is null for the main list.
            return ActivatorUtilities.CreateInstance<ExceptionListTreeSource>(Services, ActivatorHelper.ToParameters(new object?[] { GetItemMenuProvider(), options }));
        }

        #region IExceptionListToolController
        /// <summary>
        /// This explicit implementation forwards to the base IsActive, which the module sets at
        /// startup.
        /// </summary>
        bool IExceptionListToolController.IsActive { get => base.IsActive; set => base.IsActive = value; }
        #endregion
    }
}
