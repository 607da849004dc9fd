/*
 * User-scoped settings for the exception list, holding its recent search texts, read through the
 * base class's GetOrCreateValue.
 */
using System.Configuration;
using WelvoTec.UI.Core.Settings;
using WelvoTec.UI.Modules.ExceptionList.Interfaces;

namespace WelvoTec.UI.Modules.ExceptionList.Implementations
{
    internal class ExceptionListSettings : ApplicationSettings, IExceptionListSettings
    {
        [UserScopedSetting]
        public Core.Collections.BindableCollection<string> RecentSearchTexts => GetOrCreateValue<Core.Collections.BindableCollection<string>>();
    }
}
