using System.Linq.Expressions;

namespace WelvoTec.UI.Core.Common;

/// <summary>
/// Observes a property navigation path from a source object and registers to notifications when the property value changes.
/// </summary>
[System.Obsolete("Use Reactive Extensions instead and dispose subscriptions properly.")]
internal abstract class PropertyObserver
{
	/// <summary>
	/// Subclasses supply the value; this base class only exposes it and the change event.
	/// </summary>
	protected PropertyObserver()
	{
	}

	public object Value => GetValue();

	public event EventHandler? ValueChanged;

	protected abstract object GetValue();

	protected virtual void OnValueChanged(EventArgs e)
	{
		ValueChanged?.Invoke(this, e);
	}

	/// <summary>
	/// Lets callers omit the type arguments, which are inferred from the source and the lambda.
	/// </summary>
	public static PropertyObserver<TSource, TProperty> Create<TSource, TProperty>(
		   TSource source, Expression<Func<TSource, TProperty>> propertyPath)
	{
		if (source is null)
		{
			throw new ArgumentNullException(nameof(source));
		}

		ArgumentNullException.ThrowIfNull(propertyPath);

		return new PropertyObserver<TSource, TProperty>(source, propertyPath);
	}
}
