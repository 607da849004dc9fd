// Stand-in for ActiproSoftware's separator view model.
namespace ActiproSoftware.Windows.Controls.Bars.Mvvm;

public class BarSeparatorViewModel
{
}
