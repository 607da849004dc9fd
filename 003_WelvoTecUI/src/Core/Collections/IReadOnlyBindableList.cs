using System.Collections.Specialized;
using System.ComponentModel;

namespace WelvoTec.UI.Core.Collections;

/// <summary>
/// Represents a read-only bindable list of objects that can be accessed by index and supports
/// notification when the collection items are changed.
/// </summary>
/// <typeparam name="T">The type of elements in the list.</typeparam>
internal interface IReadOnlyBindableList<T> : IReadOnlyList<T>, INotifyCollectionChanged, INotifyPropertyChanged;
