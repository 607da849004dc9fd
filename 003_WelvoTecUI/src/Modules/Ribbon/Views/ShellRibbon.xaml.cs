/*
 * Ribbon view bound to an IShellRibbonModel whose settings hold its serialized layout. LoadLayout
 * and SaveLayout move that layout string between the ribbon and those settings.
 */
using WelvoTec.UI.Modules.Ribbon.Interfaces;

namespace WelvoTec.UI.Modules.Ribbon.Views;

/// <summary>
/// Interaction logic for ShellRibbon.xaml
/// </summary>
internal partial class ShellRibbon : ActiproSoftware.Windows.Controls.Bars.Ribbon
{
    public ShellRibbon()
    {
        InitializeComponent();
    }

    /// <summary>
    /// Chaining to this() runs InitializeComponent first, so the applicationButton field exists
    /// before the event is hooked.
    /// </summary>
    public ShellRibbon(IShellRibbonModel model) : this()
    {
        DataContext = model ?? throw new ArgumentNullException(nameof(model));
        // The application menu closes once a recent file from it has been opened.
        model.ApplicationButton.RecentDocumentOpened += (sender, e) => applicationButton.ClosePopup();
    }

    /// <summary>
    /// This needs the model-taking constructor, because the cast reads the model from DataContext.
    /// </summary>
    public void SaveLayout()
    {
        var model = (IShellRibbonModel)DataContext;
        var serializer = new ActiproSoftware.Windows.Controls.Bars.RibbonSerializer();
        model.RibbonSettings.RibbonLayout = serializer.Serialize(this);
    }

    public void LoadLayout()
    {
        var model = (IShellRibbonModel)DataContext;
        // A null or empty stored layout leaves the layout defined in XAML in place.
        if (!string.IsNullOrEmpty(model.RibbonSettings.RibbonLayout))
        {
            var serializer = new ActiproSoftware.Windows.Controls.Bars.RibbonSerializer();
            serializer.Deserialize(this, model.RibbonSettings.RibbonLayout);
        }
    }
}
