using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace WelvoTec.UI.Core.Mvvm;

/// <summary>
/// Defines the base contract of a view-model.
/// </summary>
internal interface IViewModel : INotifyPropertyChanged, IDisposable
{
    /// <summary>
    /// Gets the collection of objects disposed together with the view-model.
    /// </summary>
    ICollection<IDisposable> Disposables { get; }
}
