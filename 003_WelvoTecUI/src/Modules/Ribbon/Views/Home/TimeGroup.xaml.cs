using ActiproSoftware.Windows.Controls.Bars;

namespace WelvoTec.UI.Modules.Ribbon.Views.Home;
/// <summary>
/// Interaction logic for TimeGroup.xaml.
/// </summary>
internal partial class TimeGroup : RibbonGroup
{
	/// <summary>
	/// Initializes a new instance of the <see cref="TimeGroup"/> class.
	/// </summary>
	public TimeGroup()
	{
		// Loads the group's XAML content; all bindings are declared in the markup.
		InitializeComponent();
	}
}
