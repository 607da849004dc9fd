/*
 * Relays each item's PropertyChanged as one ItemPropertyChanged event on the collection.
 * Subscription happens through the HookableCollection hooks: an item is subscribed when inserted
 * and unsubscribed when removed, replaced or cleared. Items that do not implement
 * INotifyPropertyChanged are stored but never reported.
 */
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;

namespace WelvoTec.UI.Core.Collections;

/// <summary>
/// Provides an observable collection that exposes an event when an item's property is modified.
/// </summary>
/// <typeparam name="T">The type of the items.</typeparam>
internal class ItemPropertyChangedCollection<T> : HookableCollection<T>
{
	public ItemPropertyChangedCollection()
	{
	}

	protected override void OnInserted(int index, T item)
	{
		if (item is INotifyPropertyChanged notifyPropertyChangedItem)
		{
			// string.Empty registers for every property name, not one in particular.
			PropertyChangedEventManager.AddHandler(notifyPropertyChangedItem, HandleItemPropertyChanged, string.Empty);
		}

		base.OnInserted(index, item);
	}

	protected override void OnRemoving(int index, T item)
	{
		// Removing subscribers run while the item is still hooked; the handler is removed after
		// them.
		base.OnRemoving(index, item);

		if (item is INotifyPropertyChanged notifyPropertyChangedItem)
		{
			PropertyChangedEventManager.RemoveHandler(notifyPropertyChangedItem, HandleItemPropertyChanged, string.Empty);
		}
	}

	private void HandleItemPropertyChanged(object? sender, PropertyChangedEventArgs e)
	{
		ArgumentNullException.ThrowIfNull(sender);

		// The sender is the item that raised the change, cast back to T.
		var args = new ItemPropertyChangedEventArgs<T>((T)sender, e.PropertyName);
		OnItemPropertyChanged(args);
	}

	public event EventHandler<ItemPropertyChangedEventArgs<T>>? ItemPropertyChanged;

	protected virtual void OnItemPropertyChanged(ItemPropertyChangedEventArgs<T> e)
	{
		ArgumentNullException.ThrowIfNull(e);

		ItemPropertyChanged?.Invoke(this, e);
	}
}

internal class ItemPropertyChangedEventArgs<T> : EventArgs
{
	public ItemPropertyChangedEventArgs([DisallowNull] T item, string? propertyName)
	{
		if (item is null)
		{
			throw new ArgumentNullException(nameof(item));
		}

		Item = item;
		PropertyName = propertyName;
	}

	public T Item { [return: NotNull] get; }

	public string? PropertyName { get; }

	public bool IsPropertyChanged(string propertyName)
	{
		ArgumentNullException.ThrowIfNull(propertyName);

		// A null or empty name means all properties changed, so this returns true for any
		// requested name; otherwise the name must match exactly.
		return string.IsNullOrEmpty(PropertyName) || PropertyName == propertyName;
	}
}
