using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;

namespace WelvoTec.UI.Core.Collections;

/// <summary>
/// Represents a bindable list of objects that can be accessed by index and upports notification when the
/// collection items are changed.  In addition, the <see cref="DeferNotifications"/> method can be used to
/// defer and combine collection change notifications until after an update has been completed.
/// </summary>
/// <typeparam name="T">The type of elements in the list.</typeparam>
internal interface IBindableList<T> : IList<T>, INotifyCollectionChanged, INotifyPropertyChanged
{
    /// <summary>
    /// Adds the specified items to the end of the <see cref="IBindableList{T}"/>.
    /// </summary>
    /// <param name="items">The items to add. The value can not be <see langword="null"/>.</param>
    void AddRange(IEnumerable<T> items);

    /// <summary>
    /// Defers all collection change notifications until the returned <see cref="IDisposable"/>
    /// is disposed.
    /// </summary>
    /// <remarks>
    /// This method can be used to combine multiple changes to improve performance and to ensure that
    /// UI bindings display accurate information during updates. The caller is responsible for
    /// ensuring that <see cref="IDisposable.Dispose"/> is called.
    /// </remarks>
    IDisposable DeferNotifications();

    /// <summary>
    /// Moves the item at the specified index to a new location in the collection.
    /// </summary>
    /// <param name="oldIndex">The index specifying the location of the item to be moved.</param>
    /// <param name="newIndex">The index specifying the new location of the item.</param>
    void Move(int oldIndex, int newIndex);
}
