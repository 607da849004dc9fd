/*
 * Fills the server-version list from every IIS Express installation found, ordered by version and
 * then by bitness, and preselects the last entry.
 */
using WelvoTec.Foundation.Session;
using WelvoTec.UI.Core.Mvvm;
using WelvoTec.UI.Modules.SessionConfigurator.Interfaces.Sessions.Process.IISExpress;

namespace WelvoTec.UI.Modules.SessionConfigurator.Implementations.Sessions.Process.IISExpress;

internal class ServerVersionSelectorModel : SelectorModel<IServerVersionItem>, IServerVersionSelectorModel
{
    public ServerVersionSelectorModel()
    {
        var items = IISExpressInstallation.GetAll()
            .Select(i => new ServerVersionItem(i))
            .OrderBy(i => i.Version)
            .ThenBy(i => i.Is64Bit);

        Items.AddRange(items);

        // The last item is the highest version, and the 64-bit one when both bitnesses share that
        // version, since false sorts before true.
        if (Items.Count > 0)
            SelectedItem = Items[^1];
    }

    public void SelectOrClear(string? installDirectory)
    {
        // The install directory must match exactly and case-sensitively; an unknown directory also
        // clears the selection.
        if (installDirectory is null)
            SelectedItem = null;
        else
            SelectedItem = Items.FirstOrDefault(i => i.InstallDirectory == installDirectory);
    }
}
