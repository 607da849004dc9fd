/*
 * Watches a property chain written as a lambda, such as x => x.Order.Customer.Name. It turns the
 * lambda into the binding path "Order.Customer.Name" and binds the source to a private
 * DependencyObject. That object's change callback raises the base class's ValueChanged. Value
 * reads the bound value typed as TProperty.
 */
using System.Linq.Expressions;
using System.Reflection;
using System.Windows;
using System.Windows.Data;

namespace WelvoTec.UI.Core.Common;

/// <summary>
/// Observes a property navigation path from a source object and registers to notifications when the property value changes.
/// </summary>
/// <typeparam name="TSource">The observed type.</typeparam>
/// <typeparam name="TProperty">The type of the end property.</typeparam>
[System.Obsolete("Use Reactive Extensions instead and dispose subscriptions properly.")]
internal class PropertyObserver<TSource, TProperty> : PropertyObserver
{
	private readonly BindingTarget target;

	public PropertyObserver(TSource source, Expression<Func<TSource, TProperty>> propertyPath)
	{
		if (source is null)
		{
			throw new ArgumentNullException(nameof(source));
		}

		ArgumentNullException.ThrowIfNull(propertyPath);

		// The callback captures this observer, so each change of the bound value raises
		// ValueChanged on it.
		target = new BindingTarget(() => OnValueChanged(EventArgs.Empty));

		var binding = new Binding(GetBindingPath(propertyPath))
		{
			Source = source
		};

		BindingOperations.SetBinding(target, BindingTarget.ValueProperty, binding);
	}

	protected override object GetValue() => target.Value;

	/// <summary>
	/// Hides the base object-typed Value with a typed read of the same binding target.
	/// </summary>
	public TProperty Value => target.Value;

	/// <summary>
	/// Walks the member expressions from the outermost inward, so names are collected in reverse.
	/// For x =&gt; x.Order.Customer.Name, it collects Name, Customer, Order, which reversing turns
	/// into Order.Customer.Name.
	/// </summary>
	private static string GetBindingPath(Expression<Func<TSource, TProperty>> propertyPath)
	{
		var pathComponents = new List<string>();

		System.Linq.Expressions.Expression expression = propertyPath.Body;

		while (expression is MemberExpression memberExpression)
		{
			var member = memberExpression.Member;

			// Fields and other non-property members are rejected with an ArgumentException.
			if (member is not PropertyInfo propertyInfo)
			{
				throw new ArgumentException(member.DeclaringType?.Name + '.' + member.Name + " is not a property.", nameof(propertyPath));
			}

			// A property with no getter or a non-public getter is rejected.
			if (propertyInfo.GetMethod is null || !propertyInfo.GetMethod.IsPublic)
			{
				throw new ArgumentException(member.DeclaringType?.Name + '.' + member.Name + " property does not have a public getter.", nameof(propertyPath));
			}

			pathComponents.Add(member.Name);
			expression = memberExpression.Expression!;
		}

		// The chain must end at the lambda parameter; bodies such as a method call, a cast or a
		// captured variable throw here.
		if (expression is not ParameterExpression)
		{
			throw new ArgumentException("Invalid property path.", nameof(propertyPath));
		}

		pathComponents.Reverse();

		return string.Join('.', pathComponents);
	}

	private class BindingTarget : DependencyObject
	{
		private readonly Action onValueChanged;

		public BindingTarget(Action onValueChanged) => this.onValueChanged = onValueChanged
					   ?? throw new ArgumentNullException(nameof(onValueChanged));

		public TProperty Value
		{
			get => (TProperty)GetValue(ValueProperty);
			set => SetValue(ValueProperty, value);
		}

		/// <summary>
		/// Default default(TProperty); the callback fires only when the bound value differs from
		/// the current one.
		/// </summary>
		public static readonly DependencyProperty ValueProperty = DependencyProperty.Register(
			nameof(Value),
			typeof(TProperty),
			typeof(BindingTarget),
			new PropertyMetadata(default(TProperty), ValueChanged));

		private static void ValueChanged(DependencyObject d, DependencyPropertyChangedEventArgs e) => ((BindingTarget)d).onValueChanged();
	}
}
