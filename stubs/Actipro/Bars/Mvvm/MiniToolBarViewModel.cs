// Stand-in for ActiproSoftware's mini toolbar view model (a small toolbar above a context menu).
using System.Collections.ObjectModel;

namespace ActiproSoftware.Windows.Controls.Bars.Mvvm;

public class MiniToolBarViewModel
{
    public ObservableCollection<object> Items { get; } = [];
}
