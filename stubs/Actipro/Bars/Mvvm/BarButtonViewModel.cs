// Stand-in for ActiproSoftware's bar button view model (a menu or toolbar button).
using System.Windows.Input;
using System.Windows.Media;

namespace ActiproSoftware.Windows.Controls.Bars.Mvvm;

public class BarButtonViewModel : ObservableObjectBase
{
    private string? label;
    private string? description;
    private ICommand? command;
    private ImageSource? smallImageSource;

    public BarButtonViewModel(string key, string? label, ICommand? command = null)
    {
        Key = key ?? throw new ArgumentNullException(nameof(key));
        this.label = label;
        this.command = command;
    }

    public string Key { get; }

    public string? Label { get => label; set => SetProperty(ref label, value); }

    public string? Description { get => description; set => SetProperty(ref description, value); }

    public ICommand? Command { get => command; set => SetProperty(ref command, value); }

    public ImageSource? SmallImageSource { get => smallImageSource; set => SetProperty(ref smallImageSource, value); }
}
