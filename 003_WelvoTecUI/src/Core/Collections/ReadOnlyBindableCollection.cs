using System.Collections.ObjectModel;

namespace WelvoTec.UI.Core.Collections;

/// <summary>
/// Provides an read-only observable collection that can be used with binding.
/// </summary>
/// <typeparam name="T">The type of the items.</typeparam>
internal class ReadOnlyBindableCollection<T> : ReadOnlyObservableCollection<T>, IReadOnlyBindableList<T>
{
	/// <summary>
	/// Initializes a new instance of the <see cref="ReadOnlyBindableCollection{T}"/> class
	/// that wraps the specified collection.
	/// </summary>
	/// <param name="list">The collection.</param>
	public ReadOnlyBindableCollection(ObservableCollection<T> list)
		: base(list)
	{
	}
}
