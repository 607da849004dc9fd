/*
 * Extends BindableCollection with hooks that let subscribers attach to and detach from items:
 * Removing fires before an item leaves, and Inserted fires after one arrives. A replace fires
 * Removing with the old item, then Inserted with the new one at the same index.
 */
namespace WelvoTec.UI.Core.Collections;

/// <summary>
/// Provides an observable collection that exposes events when items are added or removed.
/// </summary>
/// <typeparam name="T">The type of the items.</typeparam>
public class HookableCollection<T> : BindableCollection<T>
{
	public HookableCollection()
	{
	}

	protected override void ClearItems()
	{
		CheckReentrancy();

		// Removing fires for each item in index order while all are still present. Only then is
		// the list emptied.
		for (int i = 0; i < Count; i++)
		{
			OnRemoving(i, Items[i]);
		}

		base.ClearItems();
	}

	protected override void InsertItem(int index, T item)
	{
		CheckReentrancy();

		base.InsertItem(index, item);
		OnInserted(index, item);
	}

	protected override void RemoveItem(int index)
	{
		CheckReentrancy();

		OnRemoving(index, Items[index]);
		base.RemoveItem(index);
	}

	protected override void SetItem(int index, T item)
	{
		CheckReentrancy();

		OnRemoving(index, Items[index]);
		base.SetItem(index, item);

		OnInserted(index, item);
	}

	protected virtual void OnInserted(int index, T item)
	{
		Inserted?.Invoke(this, new ItemHookEventArgs<T>(index, item));
	}

	protected virtual void OnRemoving(int index, T item)
	{
		Removing?.Invoke(this, new ItemHookEventArgs<T>(index, item));
	}

	public event EventHandler<ItemHookEventArgs<T>>? Inserted;

	public event EventHandler<ItemHookEventArgs<T>>? Removing;
}

/// <summary>
/// Carries the affected index and item to Inserted and Removing handlers.
/// </summary>
public class ItemHookEventArgs<T> : EventArgs
{
	public ItemHookEventArgs(int index, T item)
	{
		Index = index;
		Item = item;
	}

	public int Index { get; }

	public T Item { get; }
}
