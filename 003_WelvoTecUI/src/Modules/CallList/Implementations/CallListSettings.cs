/*
 * Call list settings holding a user-scoped collection of recent search texts, obtained through
 * GetOrCreateValue on each read.
 */
using System.Configuration;
using WelvoTec.UI.Core.Collections;
using WelvoTec.UI.Core.Settings;
using WelvoTec.UI.Modules.CallList.Interfaces;

namespace WelvoTec.UI.Modules.CallList.Implementations;

internal class CallListSettings : ApplicationSettings, ICallListSettings
{
    [UserScopedSetting]
    public BindableCollection<string> RecentSearchTexts => GetOrCreateValue<BindableCollection<string>>();
}
