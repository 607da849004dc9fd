/*
 * Stores the four exception grid column widths as user-scoped application settings, each read and
 * written through the settings indexer under its own property name.
 */
using System.Configuration;
using WelvoTec.UI.Core.Settings;
using WelvoTec.UI.Modules.ExceptionGrid.Interfaces;

namespace WelvoTec.UI.Modules.ExceptionGrid.Implementations
{
    internal class ExceptionGridSettings : ApplicationSettings, IExceptionGridSettings
    {
        /// <summary>
        /// Defaults are parsed from the attribute strings, so a new user starts with 200, 200, 500
        /// and 150 for name, namespace, message and throw count.
        /// </summary>
        [UserScopedSetting]
        [DefaultSettingValue("200")]
        public double NameColumnWidth
        {
            // The cast expects a stored double, and the key comes from nameof, so renaming a
            // property changes the saved key.
            get => (double)this[nameof(NameColumnWidth)];
            set => this[nameof(NameColumnWidth)] = value;
        }

        [UserScopedSetting]
        [DefaultSettingValue("200")]
        public double NamespaceColumnWidth
        {
            get => (double)this[nameof(NamespaceColumnWidth)];
            set => this[nameof(NamespaceColumnWidth)] = value;
        }

        [UserScopedSetting]
        [DefaultSettingValue("500")]
        public double MessageColumnWidth
        {
            get => (double)this[nameof(MessageColumnWidth)];
            set => this[nameof(MessageColumnWidth)] = value;
        }

        [UserScopedSetting]
        [DefaultSettingValue("150")]
        public double ThrowCountColumnWidth
        {
            get => (double)this[nameof(ThrowCountColumnWidth)];
            set => this[nameof(ThrowCountColumnWidth)] = value;
        }
    }
}
