/*
 * Holds three user-scoped display preferences; each is stored in the inherited settings indexer
 * under its own property name and cast back to its enum type when read.
 */
using System.Configuration;
using WelvoTec.Foundation.Common;
using WelvoTec.UI.Core.Common;
using WelvoTec.UI.Core.Settings;
using WelvoTec.UI.Core.Services.Interfaces;

namespace WelvoTec.UI.Core.Services.Implementations
{
    /// <summary>
    /// The global settings.
    /// </summary>
    internal class GlobalSettings : ApplicationSettings, IGlobalSettings
    {
        /// <inheritdoc/>
        [UserScopedSetting, DefaultSettingValue(nameof(ProfilerTimeType.Cpu))]
        public ProfilerTimeType DisplayTimeType
        {
            // Each default is written as nameof of an enum member, so the default text always
            // matches a current member name. The key is the property name for the same reason.
            get => (ProfilerTimeType)this[nameof(DisplayTimeType)];
            set => this[nameof(DisplayTimeType)] = value;
        }

        /// <inheritdoc/>
        [UserScopedSetting, DefaultSettingValue(nameof(ProfilerTimeFormat.Percent))]
        public ProfilerTimeFormat DisplayTimeFormat
        {
            get => (ProfilerTimeFormat)this[nameof(DisplayTimeFormat)];
            set => this[nameof(DisplayTimeFormat)] = value;
        }

        /// <inheritdoc/>
        [UserScopedSetting, DefaultSettingValue(nameof(ProgrammingLanguage.CSharp))]
        public ProgrammingLanguage DisplayProgrammingLanguage
        {
            get => (ProgrammingLanguage)this[nameof(DisplayProgrammingLanguage)];
            set => this[nameof(DisplayProgrammingLanguage)] = value;
        }
    }
}
