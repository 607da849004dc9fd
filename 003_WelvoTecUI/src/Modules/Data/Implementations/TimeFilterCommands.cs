/*
 * Exposes the Select All command, which asks the time filter service to select everything. The
 * command is enabled only while a session database is open, and ObservesProperty links its enabled
 * state to the session's Database property.
 */
using System;
using System.Windows.Input;

using WelvoTec.UI.Core.Helpers;
using WelvoTec.UI.Modules.Data.Interfaces;
using WelvoTec.UI.Modules.Session.Interfaces;

namespace WelvoTec.UI.Modules.Data.Implementations;

internal class TimeFilterCommands : ITimeFilterCommands
{
    public TimeFilterCommands(
        ISessionService sessionService,
        ITimeFilterService timeFilterService)
    {
        ArgumentNullException.ThrowIfNull(sessionService);
        ArgumentNullException.ThrowIfNull(timeFilterService);

        SelectAll = CommandHelper.CreateCommand(
            () => timeFilterService.SelectAllAsync(),
            () => sessionService.Database != null)
            .ObservesProperty(sessionService, s => s.Database);
    }

    public ICommand SelectAll { get; }
}
