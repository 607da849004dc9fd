/*
 * Backs the ribbon's theme picker; the command sets the chosen theme on ThemeService, which the
 * view also reads through the exposed property.
 */
using CommunityToolkit.Mvvm.Input;
using WelvoTec.UI.Core.Mvvm;
using WelvoTec.UI.Modules.Ribbon.Interfaces.Home;
using WelvoTec.UI.Modules.Theme.Interfaces;
using System;
using System.CodeDom.Compiler;
using System.Diagnostics.CodeAnalysis;

namespace WelvoTec.UI.Modules.Ribbon.Implementations.Home
{
	/// <inheritdoc cref="IMiscellaneousGroupModel"/>
	internal partial class MiscellaneousGroupModel : ViewModel, IMiscellaneousGroupModel
	{
		public MiscellaneousGroupModel(IThemeService themeService)
		{
			ThemeService = themeService ?? throw new ArgumentNullException(nameof(themeService));
		}

		/// <inheritdoc cref="IMiscellaneousGroupModel.ThemeService"/>
		public IThemeService ThemeService { get; }

		[RelayCommand]
		private void SelectTheme(IThemeInfo? theme)
		{
			// The parameter is declared nullable, but a null theme is rejected here instead of
			// clearing the selection.
			ArgumentNullException.ThrowIfNull(theme);

			ThemeService.SelectedTheme = theme;
		}
	}
}
