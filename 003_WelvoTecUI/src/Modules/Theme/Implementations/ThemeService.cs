/*
 * Keeps the selected theme, saves its name in user settings and applies it through the theme
 * manager. The constructor restores the choice from settings. Activation registers the custom
 * theme definitions and catalog and applies the theme; later selections reapply it only while the
 * service is active. A null theme name selects automatic themes, which are registered again when
 * the shell-opened message arrives. Changes to the theme manager's current theme are sent on as a
 * ThemeChangedMessage.
 */
using System.Collections.Immutable;
using ActiproSoftware.Windows.Themes;
using ActiproSoftware.Windows.Themes.Generation;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Messaging;
using WelvoTec.UI.Modules.Shell.Messages;
using WelvoTec.UI.Modules.Theme.Interfaces;
using WelvoTec.UI.Modules.Theme.Messages;

namespace WelvoTec.UI.Modules.Theme.Implementations;

internal partial class ThemeService : ObservableRecipient, IThemeService,
    IRecipient<ShellOpenedMessage>
{
    private readonly IThemeSettings settings;
    [ObservableProperty]
    private IThemeInfo selectedTheme;

    public ThemeService(IMessenger messenger, IThemeSettings settings)
        : base(messenger)
    {
        this.settings = settings ?? throw new ArgumentNullException(nameof(settings));

        Themes = ThemeInfos.GetSelectable().ToImmutableArray();
        // A stored name that matches no selectable entry, such as "HighContrast", falls back to
        // Auto. This assignment runs OnSelectedThemeChanged, which writes null back to settings;
        // nothing is applied yet because the service is not active.
        SelectedTheme = Themes.FirstOrDefault(t => t.ThemeName == settings.ThemeName) ?? ThemeInfos.Auto;
    }

    public IList<IThemeInfo> Themes { get; }

    protected override void OnActivated()
    {
        base.OnActivated();

        ThemeManager.CurrentThemeChanged += ThemeManager_CurrentThemeChanged;

        UpdateTheme(() =>
        {
            RegisterThemes();
            SetTheme();
        });
    }

    private async void ThemeManager_CurrentThemeChanged(object? sender, EventArgs e)
    {
        // Yielding lets the theme manager finish its change before listeners are told.
        await Task.Yield();

        Messenger.Send(new ThemeChangedMessage());
    }

    private static void UpdateTheme(Action update)
    {
        // The finally block keeps BeginUpdate and EndUpdate paired even if the update throws.
        ThemeManager.BeginUpdate();

        try
        {
            update();
        }
        finally
        {
            ThemeManager.EndUpdate();
        }
    }

    private void RegisterThemes()
    {
        RegisterThemeDefinition(ThemeInfos.Light.ThemeName!, ThemeIntent.Light);
        RegisterThemeDefinition(ThemeInfos.Dark.ThemeName!, ThemeIntent.Dark);

        ThemeManager.AreNativeThemesEnabled = true;

        ThemeManager.RegisterThemeCatalog(new CustomThemeCatalog());
    }

    private void RegisterThemeDefinition(string themeName, ThemeIntent intent)
    {
        var def = new ThemeDefinition(themeName)
        {
            Intent = intent,
            ColorPaletteKind = ColorPaletteKind.Neutral,
            ProgressColorFamilyName = ColorFamilyName.Green
        };

        ThemeManager.RegisterThemeDefinition(def);
    }

    private void SetTheme()
    {
        if (SelectedTheme.ThemeName == null)
        {
            RegisterAutomaticThemes();
            return;
        }

        ThemeManager.UnregisterAutomaticThemes();
        ThemeManager.CurrentTheme = SelectedTheme.ThemeName;
    }

    private static void RegisterAutomaticThemes()
    {
        ThemeManager.RegisterAutomaticThemes(
            ThemeInfos.Light.ThemeName!,
            ThemeInfos.Dark.ThemeName!,
            ThemeInfos.HighContrast.ThemeName!);
    }

    public void Receive(ShellOpenedMessage message)
    {
        if (SelectedTheme.ThemeName == null)
        {
            // Auto theme: needs the shell to be shown so that the UI is initialized and it can detect the system theme.

            RegisterAutomaticThemes();
        }
    }

    partial void OnSelectedThemeChanged(IThemeInfo value)
    {
        ArgumentNullException.ThrowIfNull(value);

        settings.ThemeName = value.ThemeName;

        // Before activation only the setting is saved; OnActivated applies the theme later.
        if (IsActive)
        {
            UpdateTheme(SetTheme);
        }
    }
}
