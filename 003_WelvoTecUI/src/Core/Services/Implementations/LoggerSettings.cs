/*
 * Stores a single user-scoped flag for sending error reports in the inherited settings indexer
 * under its own property name. It defaults to true.
 */
using System.Configuration;
using WelvoTec.UI.Core.Settings;
using WelvoTec.UI.Core.Services.Interfaces;

namespace WelvoTec.UI.Core.Services.Implementations
{
    /// <summary>
    /// The logger settings.
    /// </summary>
    internal class LoggerSettings : ApplicationSettings, ILoggerSettings
    {
        /// <inheritdoc/>
        [UserScopedSetting, DefaultSettingValue("True")]
        public bool SendErrorReports
        {
            get => (bool)this[nameof(SendErrorReports)];
            set => this[nameof(SendErrorReports)] = value;
        }
    }
}
