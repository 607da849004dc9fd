using System.ComponentModel;
using WelvoTec.UI.Core.Collections;

namespace WelvoTec.UI.Core.Mvvm;

/// <summary>
/// Defines a model holding a list of items and a single selected item.
/// </summary>
/// <typeparam name="T">The type of the items.</typeparam>
internal interface ISelectorModel<T> : INotifyPropertyChanged
{
    /// <summary>
    /// Gets the available items.
    /// </summary>
    IBindableList<T> Items { get; }

    /// <summary>
    /// Gets or sets the selected item.
    /// </summary>
    T SelectedItem { get; set; }
}
