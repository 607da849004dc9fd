// Stand-in for ActiproSoftware's bar view model base: property change notification.
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace ActiproSoftware.Windows.Controls.Bars.Mvvm;

public abstract class ObservableObjectBase : INotifyPropertyChanged
{
    public event PropertyChangedEventHandler? PropertyChanged;

    protected bool SetProperty<T>(ref T field, T value, [CallerMemberName] string? propertyName = null)
    {
        if (EqualityComparer<T>.Default.Equals(field, value))
        {
            return false;
        }
        field = value;
        PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        return true;
    }
}
