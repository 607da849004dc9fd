/*
 * Stores per-user ribbon settings in the settings indexer inherited from ApplicationSettings.
 * These are the ribbon layout string and the thread-filter popup size, which defaults to 600 by
 * 400.
 */
using WelvoTec.UI.Core.Settings;
using WelvoTec.UI.Modules.Ribbon.Interfaces;
using System.Configuration;

namespace WelvoTec.UI.Modules.Ribbon.Implementations
{
	/// <inheritdoc cref="IRibbonSettings"/>
	internal class RibbonSettings : ApplicationSettings, IRibbonSettings
	{
		/// <inheritdoc cref="IRibbonSettings.RibbonLayout"/>
		[UserScopedSetting]
		public string? RibbonLayout
		{
			// There is no default value, so this stays null until a layout has been saved.
			get => (string?)this[nameof(RibbonLayout)];
			set => this[nameof(RibbonLayout)] = value;
		}

		/// <inheritdoc cref="IRibbonSettings.ThreadFilterPopupWidth"/>
		[UserScopedSetting]
		[DefaultSettingValue("600")]
		public double ThreadFilterPopupWidth
		{
			// The indexer returns object, and the cast unboxes it, so the stored value must be a
			// double.
			get => (double)this[nameof(ThreadFilterPopupWidth)];
			set => this[nameof(ThreadFilterPopupWidth)] = value;
		}

		/// <inheritdoc cref="IRibbonSettings.ThreadFilterPopupHeight"/>
		[UserScopedSetting]
		[DefaultSettingValue("400")]
		public double ThreadFilterPopupHeight
		{
			get => (double)this[nameof(ThreadFilterPopupHeight)];
			set => this[nameof(ThreadFilterPopupHeight)] = value;
		}
	}
}
