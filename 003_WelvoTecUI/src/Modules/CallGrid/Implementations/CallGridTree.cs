/*
 * A tree of call-grid rows that tracks the display time type, format and language from
 * observables. It rebuilds its sort comparer when sort columns change, or when the time type
 * changes while a time column is sorted. When a call-grid item becomes selected, it sends a
 * timeline message and a call-selected message. The observable subscriptions are collected and
 * released in Dispose.
 */
using System.Collections.Specialized;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Messaging;
using System.Reactive.Disposables;
using WelvoTec.Foundation.Common;
using WelvoTec.UI.Core.Common;
using WelvoTec.UI.Core.Mvvm;
using WelvoTec.UI.Core.Services.Interfaces;
using WelvoTec.UI.Modules.CallGrid.Interfaces;
using WelvoTec.UI.Modules.CallGrid.Messages;
using WelvoTec.UI.Modules.Timeline.Messages;
using WelvoTec.UI.Modules.TreeList.Implementations;
using WelvoTec.UI.Modules.TreeList.Interfaces;
using WelvoTec.UI.Modules.Session.Interfaces;

namespace WelvoTec.UI.Modules.CallGrid.Implementations;

partial class CallGridTree : TreeListTree, ICallGridTree
{
    private readonly ICallGridItemComparerFactory itemComparerFactory;
    private readonly CompositeDisposable disposables;

    [ObservableProperty]
    public partial ProfilerTimeSpan TotalTime { get; set; }

    /// <summary>
    /// These values carry change notification but are never computed in this class.
    /// </summary>
    [ObservableProperty]
    public partial ProfilerTimeTuple MaxItemTime { get; set; }

    [ObservableProperty]
    public partial double MaxItemHitCount { get; set; }

    public CallGridTree(
        ISessionDatabase database,
        IObservable<ProfilerTimeType> displayTimeType,
        IObservable<ProfilerTimeFormat> displayTimeFormat,
        IObservable<ProgrammingLanguage> displayProgrammingLanguage,
        ICallGridItemComparerFactory itemComparerFactory,
        IDeferService deferService,
        ICallIconService callIconService,
        ICallStringService callStringService,
        IMessenger messenger)
        : base(deferService)
    {
        // The observables are only null-checked, not stored. Their latest values land in the
        // Display properties.
        ArgumentNullException.ThrowIfNull(displayTimeType);
        ArgumentNullException.ThrowIfNull(displayTimeFormat);
        ArgumentNullException.ThrowIfNull(displayProgrammingLanguage);

        Database = database ?? throw new ArgumentNullException(nameof(database));
        this.itemComparerFactory = itemComparerFactory ?? throw new ArgumentNullException(nameof(itemComparerFactory));
        CallIconService = callIconService ?? throw new ArgumentNullException(nameof(callIconService));
        CallStringService = callStringService ?? throw new ArgumentNullException(nameof(callStringService));
        Messenger = messenger ?? throw new ArgumentNullException(nameof(messenger));

        SortDescriptions.CollectionChanged += SortDescriptions_CollectionChanged;
        Selection.SelectionChanged += Selection_SelectionChanged;

        // Subscribing comes last because an observable may push a value during Subscribe. That
        // runs OnDisplayTimeTypeChanged, which needs itemComparerFactory and SortDescriptions
        // already set.
        disposables = new CompositeDisposable
        {
            displayTimeType.Subscribe(v => DisplayTimeType = v),
            displayTimeFormat.Subscribe(v => DisplayTimeFormat = v),
            displayProgrammingLanguage.Subscribe(v => DisplayProgrammingLanguage = v)
        };
    }

    public ISessionDatabase Database { get; }

    /// <summary>
    /// The setter is private, so only the subscription above writes this value.
    /// </summary>
    [ObservableProperty]
    public partial ProfilerTimeType DisplayTimeType { get; private set; }

    [ObservableProperty]
    public partial ProfilerTimeFormat DisplayTimeFormat { get; private set; }

    [ObservableProperty]
    public partial ProgrammingLanguage DisplayProgrammingLanguage { get; private set; }

    public ICallIconService CallIconService { get; }

    public ICallStringService CallStringService { get; }

    public IMessenger Messenger { get; }

    protected override void Dispose(bool disposing)
    {
        if (disposing)
        {
            disposables.Dispose();
        }

        base.Dispose(disposing);
    }

    private void SortDescriptions_CollectionChanged(object? sender, NotifyCollectionChangedEventArgs e)
    {
        UpdateSortComparer();
    }

    /// <summary>
    /// An empty sort list clears the comparer. Otherwise the comparer is built for the current
    /// DisplayTimeType, so it goes stale if the time type changes.
    /// </summary>
    private void UpdateSortComparer()
    {
        SortComparer =
            SortDescriptions.Count == 0
                ? null
                : itemComparerFactory.CreateComparer(SortDescriptions, DisplayTimeType);
    }

    private void Selection_SelectionChanged(object? sender, ItemSelectionEventArgs<ITreeListItem> e)
    {
        // Clicks that deselect an item, or that land on a non-call-grid item, send nothing.
        if (e.ClickedItem.IsSelected &&
            e.ClickedItem is ICallGridItem item)
        {
            // The timeline message goes first and uses the database of the item's own tree, along
            // with its non-recursive and recursive node ids.
            Messenger.Send(new ShowCallTimelineMessage(item.Tree.Database, item.NonRecursiveNodeIds, item.RecursiveNodeIds));

            Messenger.Send(new CallSelectedMessage(item));
        }
    }

    partial void OnDisplayTimeTypeChanged(ProfilerTimeType value)
    {
        // Only a sort on a time property depends on the time type. For example, sorting by name
        // alone keeps its comparer, while sorting by a time column rebuilds it.
        if (SortDescriptions.Any(s => itemComparerFactory.IsTimeProperty(s.PropertyName)))
        {
            UpdateSortComparer();
        }
    }
}
