/*
 * View model for the call grid that exposes column widths through an observable settings model. It
 * keeps HasHitCounts in step with the current data's database. It re-runs the string filter when
 * the display language changes. Both subscriptions live in one CompositeDisposable that Dispose
 * releases.
 */
using System.Reactive.Disposables;
using System.Reactive.Linq;
using CommunityToolkit.Mvvm.ComponentModel;
using WelvoTec.UI.Core.Common;
using WelvoTec.UI.Core.Helpers;
using WelvoTec.UI.Modules.CallGrid.Interfaces;
using WelvoTec.UI.Modules.Data.Interfaces;
using WelvoTec.UI.Modules.Session.Interfaces;
using WelvoTec.UI.Modules.TreeList.Implementations;

namespace WelvoTec.UI.Modules.CallGrid.Implementations;

partial class CallGridViewModel : TreeListViewModel, ICallGridViewModel
{
    private readonly CompositeDisposable disposables;

    [ObservableProperty]
    public partial bool HasHitCounts { get; private set; }

    public CallGridViewModel(
        ICallGridSettings settings,
        IDataService dataService,
        IObservable<ProgrammingLanguage> displayProgrammingLanguage)
    {
        ArgumentNullException.ThrowIfNull(settings);
        ArgumentNullException.ThrowIfNull(dataService);
        ArgumentNullException.ThrowIfNull(displayProgrammingLanguage);

        // Wrapping the settings lets column-width changes from bindings flow back into the stored
        // settings.
        Settings = new CallGridSettingsModel(settings);

        // Each data change maps to its database, and repeats are dropped, so the header is queried
        // only when the database actually changes. A null database yields false without any query.
        disposables = new CompositeDisposable
        {
            dataService.ObserveProperty(s => s.Data)
                .Select(d => d?.Database)
                .DistinctUntilChanged()
                .SelectLatest(async (database, cancellationToken) =>
                    database is not null &&
                    await database.InvokeAsync(c => c.Connection.Headers.HitCountsAvailable, cancellationToken))
                .Subscribe(value => HasHitCounts = value),

            displayProgrammingLanguage
                .DistinctUntilChanged()
                .Subscribe(_ => (Filter as CallGridStringFilter)?.Refilter())
        };
    }

    public ICallGridSettings Settings { get; }

    protected override void Dispose(bool disposing)
    {
        if (disposing)
        {
            disposables.Dispose();
        }

        base.Dispose(disposing);
    }
}
