using ActiproSoftware.Windows.Controls.Bars;
using System.Windows.Controls;

namespace WelvoTec.UI.Modules.Ribbon.Views.Home;
/// <summary>
/// Interaction logic for SessionGroup.xaml.
/// </summary>
internal partial class SessionGroup : RibbonGroup
{
	/// <summary>
	/// Initializes a new instance of the <see cref="SessionGroup"/> class.
	/// </summary>
	public SessionGroup()
	{
		// Loads the group's XAML content; the group has no behaviour of its own beyond its markup.
		InitializeComponent();
	}
}
