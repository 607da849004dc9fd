/*
 * Turns changes of a dependency property into a plain ValueChanged event. It binds the source
 * property one-way to its own Value property, whose change callback raises the event. The value
 * the binding sets during construction arrives before any handler can subscribe, so only later
 * changes are reported.
 */
using System.Windows;
using System.Windows.Data;

namespace WelvoTec.UI.Core.Common;

/// <summary>
/// Listens to a source <see cref="DependencyProperty"/> value.
/// </summary>
internal sealed class DependencyPropertyListener : DependencyObject, IDisposable
{
	private readonly WeakReference<DependencyObject> source;

	public DependencyPropertyListener(DependencyObject source, string path)
		: this(source, new PropertyPath(path))
	{
	}

	public DependencyPropertyListener(DependencyObject source, DependencyProperty property)
		: this(source, new PropertyPath(property))
	{
	}

	public DependencyPropertyListener(DependencyObject source, PropertyPath path)
	{
		ArgumentNullException.ThrowIfNull(source);
		ArgumentNullException.ThrowIfNull(path);

		// The source is held weakly for the Source getter, which returns null once the object is
		// collected.
		this.source = new WeakReference<DependencyObject>(source);

		var binding = new Binding()
		{
			Source = source,
			Path = path,
			Mode = BindingMode.OneWay
		};

		BindingOperations.SetBinding(this, ValueProperty, binding);
	}

	public void Dispose()
	{
		// Clearing the binding stops further updates to Value, and with them further ValueChanged
		// events.
		BindingOperations.ClearBinding(this, ValueProperty);
	}

	public DependencyObject? Source
	{
		get
		{
			if (source.TryGetTarget(out var target))
			{
				return target;
			}

			return null;
		}
	}

	/// <summary>
	/// The private setter leaves the binding as the only writer.
	/// </summary>
	public object Value
	{
		get => GetValue(ValueProperty);
		private set => SetValue(ValueProperty, value);
	}

	public static readonly DependencyProperty ValueProperty = DependencyProperty.Register(
		nameof(Value),
		typeof(object),
		typeof(DependencyPropertyListener),
		new PropertyMetadata(null, OnValueChanged));

	private static void OnValueChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
	{
		((DependencyPropertyListener)d).ValueChanged?.Invoke(d, EventArgs.Empty);
	}

	public event EventHandler? ValueChanged;
}
