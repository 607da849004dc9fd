// Stand-in for ActiproSoftware's popup button view model (a button that opens a sub-menu).
using System.Collections.ObjectModel;
using System.Windows.Media;

namespace ActiproSoftware.Windows.Controls.Bars.Mvvm;

public class BarPopupButtonViewModel : ObservableObjectBase
{
    private string? label;
    private string? description;
    private ImageSource? smallImageSource;

    public BarPopupButtonViewModel(string key, string? label)
    {
        Key = key ?? throw new ArgumentNullException(nameof(key));
        this.label = label;
    }

    public string Key { get; }

    public string? Label { get => label; set => SetProperty(ref label, value); }

    public string? Description { get => description; set => SetProperty(ref description, value); }

    public ImageSource? SmallImageSource { get => smallImageSource; set => SetProperty(ref smallImageSource, value); }

    public ObservableCollection<object> MenuItems { get; } = [];
}
