#nullable enable

using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Messaging;
using WelvoTec.Foundation.Data.Calls;
using WelvoTec.Foundation.Data.Objects;
using WelvoTec.UI.Core.Collections;
using WelvoTec.UI.Core.Common;
using WelvoTec.UI.Core.Helpers;
using WelvoTec.UI.Modules.CallGrid.Interfaces;
using WelvoTec.UI.Modules.CallGrid.Messages;
using WelvoTec.UI.Modules.CodeEditor.Interfaces;
using WelvoTec.UI.Modules.Data.Interfaces;
using WelvoTec.UI.Modules.Session.Interfaces;
using Nito.AsyncEx;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Linq;
using System.Reactive.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace WelvoTec.UI.Modules.CodeEditor.Implementations
{
    internal class CodeDocumentManager : ObservableObject, ICodeDocumentManager
    {
        private readonly Scope loadingScope = new();
        /// <summary>
        /// Held for the whole of UpdateModelAsync, so two updates never clear or rebuild the
        /// documents list at the same time.
        /// </summary>
        private readonly AsyncLock mutex = new();
        private readonly BindableCollection<ICodeDocument> documents = [];
        private readonly ISymbolCodeDocumentService symbolCodeDocumentService;
        private readonly IDecompiledCodeDocumentService decompiledCodeDocumentService;
        private readonly ICodeEditorNavigationService navigationService;
        private readonly IDisposable updateModelSubscription;
        private bool isLoading;
        private ICodeDocument? activeDocument;
        private ProfiledMethod? selectedMethod;

        public CodeDocumentManager(
            IMessenger messenger,
            IDataService dataService,
            ISymbolCodeDocumentService symbolCodeDocumentService,
            IDecompiledCodeDocumentService decompiledCodeDocumentService,
            ICodeEditorNavigationService navigationService)
        {
            ArgumentNullException.ThrowIfNull(messenger);
            ArgumentNullException.ThrowIfNull(dataService);
            this.symbolCodeDocumentService = symbolCodeDocumentService ?? throw new ArgumentNullException(nameof(symbolCodeDocumentService));
            this.decompiledCodeDocumentService = decompiledCodeDocumentService ?? throw new ArgumentNullException(nameof(decompiledCodeDocumentService));
            this.navigationService = navigationService ?? throw new ArgumentNullException(nameof(navigationService));

            Documents = new ReadOnlyObservableCollection<ICodeDocument>(documents);

            loadingScope.DelayLoadingIndicator().Subscribe(isLoading => IsLoading = isLoading);

            // Only a change to a different database object passes. The stream yields null when
            // Data or its Database is null, which later clears the documents.
            IObservable<ISessionDatabase?> databaseChanged = dataService
                .ObserveProperty(s => s.Data)
                .Select(data => data?.Database)
                .DistinctUntilChanged();

            // Only call items whose call info exposes a method pass, which keeps the cast to
            // IHasMethod in UpdateModelAsync valid.
            IObservable<ICallCallGridItem> callItemChanged = messenger
                .CreateObservable<CallSelectedMessage>()
                .Select(message => message.Item)
                .OfType<ICallCallGridItem>()
                .Where(item => item.CallInfo is IHasMethod);

            // CombineLatest waits until both streams have produced a value, then emits the latest
            // pair whenever either changes. A new database with the same selected call therefore
            // also triggers an update.
            updateModelSubscription = databaseChanged
                .CombineLatest(callItemChanged)
                .DoLatest((item, cancellationToken) => UpdateModelAsync(item.Item1, item.Item2, cancellationToken))
                .Subscribe();

            // Switch keeps only the subscription to the current active document's Methods
            // collection, so changes there navigate again. When Methods does not raise collection
            // events, an empty stream is used and nothing fires.
            this
                .ObserveProperty(m => m.ActiveDocument)
                .Select(document => (document?.Methods) as INotifyCollectionChanged)
                .Select(methods => methods?.ObserveCollectionChanged() ?? Observable.Empty<System.Reactive.EventPattern<NotifyCollectionChangedEventArgs>>())
                .Switch()
                .Subscribe(e => NavigateToSelectedMethod());
        }

        public bool IsLoading
        {
            get => isLoading;
            private set => SetProperty(ref isLoading, value);
        }

        public IReadOnlyList<ICodeDocument> Documents { get; }

        public ICodeDocument? ActiveDocument
        {
            get => activeDocument;
            set
            {
                // The callback runs only on a real change and clears the outgoing document's
                // IsActive before setting the incoming one's. The outgoing document's OnDeactivate
                // therefore runs before the incoming one's OnActivate.
                if (SetProperty(activeDocument, value, newValue =>
                {
                    if (activeDocument != null)
                    {
                        activeDocument.IsActive = false;
                    }

                    activeDocument = newValue;

                    if (activeDocument != null)
                    {
                        activeDocument.IsActive = true;
                    }
                }, nameof(ActiveDocument)))
                {
                    NavigateToSelectedMethod();
                }
            }
        }

        public ProfiledMethod? SelectedMethod
        {
            get => selectedMethod;
            private set
            {
                // Navigation fires only on an actual change, which is why UpdateDocumentsAsync
                // nulls this first and sets it last.
                if (SetProperty(ref selectedMethod, value))
                {
                    NavigateToSelectedMethod();
                }
            }
        }

        private async Task UpdateModelAsync(ISessionDatabase? database, ICallCallGridItem callItem, CancellationToken cancellationToken)
        {
            using var _ = loadingScope.Enter();
            using var lockObject = await mutex.LockAsync(cancellationToken);

            // we have to clear active document when unloading
            if (database is null || database != callItem.Tree.Database)
            {
                ClearDocuments();
                return;
            }

            ProfiledMethod selectedMethod = ((IHasMethod)callItem.CallInfo).Method;

            // update of document is not required, to save unsaved changes
            // because we have to restore selected method for the same document after its update
            if (selectedMethod == SelectedMethod)
            {
                NavigateToSelectedMethod();
                return;
            }

            await UpdateDocumentsAsync(database, selectedMethod, cancellationToken);
        }

        private void ClearDocuments()
        {
            // Cleared first so the ActiveDocument change below finds no method and
            // NavigateToSelectedMethod returns early.
            SelectedMethod = null;
            ActiveDocument = null;

            documents.Clear();
        }

        private async Task UpdateDocumentsAsync(ISessionDatabase database, ProfiledMethod method, CancellationToken cancellationToken)
        {
            // Both services receive the current documents along with the database and method. They
            // run one after the other, and the list is not touched until both have returned.
            ICodeDocument[] symbolDocuments = await symbolCodeDocumentService.GetDocumentsAsync(database, method, documents, cancellationToken);
            ICodeDocument[] decompiledDocuments = await decompiledCodeDocumentService.GetDocumentsAsync(database, method, documents, cancellationToken);

            List<ICodeDocument> newDocuments = symbolDocuments
                .OrderBy(d => d.Name)
                .Concat(decompiledDocuments.OrderBy(d => d.Name))
                .ToList();

            // clearing selected method to avoid navigation before restoring currently active document
            // because this action resets active document
            SelectedMethod = null;

            if (ActiveDocument != null)
            {
                // clear active document if it is not alive any longer
                bool staleDocument = !newDocuments.Contains(ActiveDocument);

                // clear active document if symbol document should be activated instead of decompiled
                bool symbolDocumentShouldBeActivated = decompiledDocuments.Contains(ActiveDocument)
                                                       && symbolDocuments.Any();

                if (staleDocument || symbolDocumentShouldBeActivated)
                {
                    ActiveDocument = null;
                }
            }

            // automatically discard any modified data when reloading
            using (documents.DeferNotifications())
            {
                documents.Clear();
                documents.AddRange(newDocuments);
            }

            // With no surviving document, the first one with status None is chosen, else the first
            // of any status. With no documents, ActiveDocument stays null. For example, statuses
            // error, None, None pick the second.
            if (ActiveDocument == null)
            {
                // first attempt to find document which does not produce any errors during initialization
                ICodeDocument? successDocument = newDocuments.FirstOrDefault(d => d.Status == CodeDocumentStatus.None);

                // second attempt to find document which produced an error during initialization
                ICodeDocument? failureDocument = newDocuments.FirstOrDefault();

                ActiveDocument = successDocument ?? failureDocument;
            }

            // Set last so the change from null triggers navigation with the final active document
            // already in place.
            SelectedMethod = method;
        }

        private void NavigateToSelectedMethod()
        {
            ICodeDocument? document = ActiveDocument;
            ProfiledMethod? method = SelectedMethod;

            if (document is null || method is null)
            {
                return;
            }

            // The code method is matched by module and method definition token. With no match, the
            // editor stays where it is.
            ICodeMethod? codeMethod = document.Methods.FirstOrDefault(m => m.Module == method.Module && m.MethodDefinitionToken == method.MethodDefinition.Token);

            if (codeMethod is null)
            {
                return;
            }

            // Extern and hidden sequences are skipped, and the earliest remaining one by line,
            // then column, is chosen. Sequences at 12:5, 10:9 and 10:3 give 10:3.
            ICodeSequence? codeSequence = codeMethod.Sequences
                .Where(s => !s.IsExtern && !s.IsHidden)
                .OrderBy(s => s.StartLine)
                .ThenBy(s => s.StartColumn)
                .FirstOrDefault();

            if (codeSequence is null)
            {
                return;
            }

            // Sequences without column information navigate to column 1 of their start line.
            int column = codeSequence.HasColumns ? codeSequence.StartColumn : 1;

            navigationService.NavigateTo(codeSequence.StartLine, column);
        }
    }
}
