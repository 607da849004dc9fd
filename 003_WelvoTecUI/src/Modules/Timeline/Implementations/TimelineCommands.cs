/*
 * Builds the timeline's commands. ResetZoom clears the range service's zoom begin and end times,
 * and is enabled only while the session has a database. SelectAll is passed straight through from
 * the time filter commands.
 */
using System.Windows.Input;
using CommunityToolkit.Mvvm.Input;
using WelvoTec.UI.Core.Helpers;
using WelvoTec.UI.Modules.Data.Interfaces;
using WelvoTec.UI.Modules.Session.Interfaces;
using WelvoTec.UI.Modules.Timeline.Interfaces;

namespace WelvoTec.UI.Modules.Timeline.Implementations;

internal class TimelineCommands : ITimelineCommands
{
    public TimelineCommands(
        ISessionService sessionService,
        ITimelineRangeService rangeService,
        ITimeFilterCommands timeFilterCommands)
    {
        ArgumentNullException.ThrowIfNull(sessionService);
        ArgumentNullException.ThrowIfNull(rangeService);
        ArgumentNullException.ThrowIfNull(timeFilterCommands);

        var resetZoom = new RelayCommand(
            () =>
            {
                rangeService.ZoomBeginTime = null;
                rangeService.ZoomEndTime = null;
            },
            () => sessionService.Database != null);
        // Raises CanExecuteChanged whenever the session database changes, so bound controls
        // re-query the enabled state instead of keeping the one computed before a database was
        // opened or closed.
        sessionService.ObserveProperty(s => s.Database).Subscribe(db => resetZoom.NotifyCanExecuteChanged());
        ResetZoom = resetZoom;

        SelectAll = timeFilterCommands.SelectAll;
    }

    public ICommand ResetZoom { get; }
    public ICommand SelectAll { get; }
}
