/*
 * Holds the state shared by the exception grid's items: the session database, the display
 * language, the string service and the messenger, all of which items reach through their Tree. It
 * keeps the sort comparer in step with SortDescriptions and follows the display language from an
 * observable. When a click leaves an exception item selected, it sends a message asking the
 * timeline to show that exception's nodes and descriptions. Dispose ends the language
 * subscription.
 */
using System;
using System.Reactive.Disposables;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Messaging;
using WelvoTec.UI.Core.Common;
using WelvoTec.UI.Core.Filtering;
using WelvoTec.UI.Core.Mvvm;
using WelvoTec.UI.Core.Services.Interfaces;
using WelvoTec.UI.Modules.ExceptionGrid.Interfaces;
using WelvoTec.UI.Modules.Session.Interfaces;
using WelvoTec.UI.Modules.Timeline.Messages;
using WelvoTec.UI.Modules.TreeList.Implementations;
using WelvoTec.UI.Modules.TreeList.Interfaces;

namespace WelvoTec.UI.Modules.ExceptionGrid.Implementations
{
    internal partial class ExceptionGridTree : TreeListTree, IExceptionGridTree
    {
        private readonly IExceptionGridItemComparerFactory itemComparerFactory;
        /// <summary>
        /// Holds the language subscription so that Dispose can end it.
        /// </summary>
        private readonly CompositeDisposable disposables;

        [ObservableProperty]
        public partial double MaxItemThrowCount { get; set; }

        /// <summary>
        /// Only the language subscription sets it; items listen for its PropertyChanged to rebuild
        /// their names.
        /// </summary>
        [ObservableProperty]
        public partial ProgrammingLanguage DisplayProgrammingLanguage { get; private set; }

        public ISessionDatabase Database { get; }

        public IExceptionStringService ExceptionStringService { get; }

        public IMessenger Messenger { get; }

        public ExceptionGridTree(
            ISessionDatabase database,
            IObservable<ProgrammingLanguage> displayProgrammingLanguage,
            IExceptionGridItemComparerFactory itemComparerFactory,
            IDeferService deferService,
            IExceptionStringService exceptionStringService,
            IMessenger messenger)
            : base(deferService)
        {
            // The observable is checked here because it is not stored, only subscribed to below.
            ArgumentNullException.ThrowIfNull(displayProgrammingLanguage, nameof(displayProgrammingLanguage));

            Database = database ?? throw new ArgumentNullException(nameof(database));
            this.itemComparerFactory = itemComparerFactory ?? throw new ArgumentNullException(nameof(itemComparerFactory));
            ExceptionStringService = exceptionStringService ?? throw new ArgumentNullException(nameof(exceptionStringService));
            Messenger = messenger ?? throw new ArgumentNullException(nameof(messenger));

            SortDescriptions.CollectionChanged += SortDescriptions_CollectionChanged;
            Selection.SelectionChanged += Selection_SelectionChanged;

            disposables = new CompositeDisposable
            {
                displayProgrammingLanguage.Subscribe(v => DisplayProgrammingLanguage = v),
            };
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                disposables.Dispose();
            }

            base.Dispose(disposing);
        }

        private void SortDescriptions_CollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            UpdateSortComparer();
        }

        private void UpdateSortComparer()
        {
            // An empty list sets the comparer to null without calling the factory; any other
            // change builds a new comparer from the whole list, so adding a second sort column
            // replaces the old comparer.
            SortComparer = SortDescriptions.Count == 0 ? null : itemComparerFactory.CreateComparer(SortDescriptions);
        }

        private void Selection_SelectionChanged(object sender, ItemSelectionEventArgs<ITreeListItem> e)
        {
            // Only a click that leaves the item selected sends a message; deselecting, or clicking
            // an item that is not an exception, sends nothing.
            if (e.ClickedItem.IsSelected && e.ClickedItem is IExceptionGridItem exception)
            {
                // Uses the database of the clicked item's own tree.
                Messenger.Send(new ShowExceptionTimelineMessage(exception.Tree.Database, exception.NodeIds, exception.DescriptionIds));
            }
        }
    }
}
