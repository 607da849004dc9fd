using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using WelvoTec.Shared;

namespace WelvoTec.UI.Core.Collections;

/// <summary>
/// Provides an observable collection that can be used with binding and supports notification deferring.
/// </summary>
/// <typeparam name="T">The type of the items.</typeparam>
public class BindableCollection<T> : ObservableCollection<T>, IBindableList<T>
{
	// PERF: This is essentially a counter of active deferral scopes, so keep it very lightweight...
	private int deferNotificationsCount;

	/// <summary>
	/// Initializes a new instance of the <see cref="BindableCollection{T}"/> class.
	/// </summary>
	public BindableCollection() { }

	/// <summary>
	/// Initializes a new instance of the <see cref="BindableCollection{T}"/> class
	/// that contains elements copied from the specified list.
	/// </summary>
	/// <param name="list">The list.</param>
	public BindableCollection(List<T> list)
		: base(list)
	{
	}

	/// <summary>
	/// Initializes a new instance of the <see cref="BindableCollection{T}"/> class
	/// that contains elements copied from the specified collection.
	/// </summary>
	/// <param name="collection">The collection.</param>
	public BindableCollection(IEnumerable<T> collection)
		: base(collection)
	{
	}

	/// <summary>
	/// Deferrals nest. Notifications are suppressed until the last returned scope is disposed,
	/// after which a single Reset is raised.
	/// </summary>
	public IDisposable DeferNotifications()
	{
		// Changing the nesting count from inside a CollectionChanged handler would throw here.
		CheckReentrancy();
		deferNotificationsCount++;
		return new DisposeAction(EndUpdate);
	}

	private void EndUpdate()
	{
		CheckReentrancy();
		deferNotificationsCount--;

		// Only the outermost scope raises events. The Reset tells listeners to reread everything,
		// since the individual changes made while deferred were never raised.
		if (deferNotificationsCount == 0)
		{
			// A null property name means all properties, which covers both Count and the indexer.
			OnPropertyChanged(new PropertyChangedEventArgs(null));
			OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
		}
	}

	protected override void OnPropertyChanged(PropertyChangedEventArgs e)
	{
		if (deferNotificationsCount == 0)
		{
			base.OnPropertyChanged(e);
		}
	}

	protected override void OnCollectionChanged(NotifyCollectionChangedEventArgs e)
	{
		if (deferNotificationsCount == 0)
		{
			base.OnCollectionChanged(e);
		}
	}

	public void AddRange(IEnumerable<T> items)
	{
		ArgumentNullException.ThrowIfNull(items);

		// Raises one Reset at the end instead of one Add event per item.
		using var _ = DeferNotifications();

		foreach (var item in items)
		{
			Add(item);
		}
	}

	// Explicit implementation of IBindableList<T>.Move to avoid naming conflict.
	void IBindableList<T>.Move(int oldIndex, int newIndex)
	{
		Move(oldIndex, newIndex);
	}
}
