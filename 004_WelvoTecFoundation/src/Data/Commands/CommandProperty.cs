/*
 * Wraps each public instance property of a type so that its value can be read into a SQLite
 * parameter, or written from a reader column, through typed delegates. The abstract base returns a
 * per-type list of wrappers that is built once and shared. Each wrapper is the generic subclass
 * closed over the inspected type and the property's exact type. That subclass turns the public
 * accessors into delegates and converts values through TypeMapper's default mapping for the
 * property type.
 */
using Microsoft.Data.Sqlite;
using WelvoTec.Shared;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Reflection;

namespace WelvoTec.Foundation.Data.Commands;

internal class CommandProperty<TObject, TProperty> : CommandProperty
{
	private readonly Func<TObject, TProperty>? getter;
	private readonly Action<TObject, TProperty>? setter;

	/// <summary>
	/// This is null when TProperty has no default mapping. The wrapper is still created, but
	/// SqliteType is then null and GetParameterValue and SetResultValue throw.
	/// </summary>
	private readonly TypeMapper<TProperty>? typeMapper = TypeMapper<TProperty>.Default;

	public CommandProperty(PropertyInfo propertyInfo) : base(propertyInfo)
	{
		ArgumentNullException.ThrowIfNull(propertyInfo);
		if (propertyInfo.ReflectedType != typeof(TObject))
		{
			throw new ArgumentException($"Reflected type of property info does not match {nameof(TObject)}.", nameof(propertyInfo));
		}
		if (propertyInfo.PropertyType != typeof(TProperty))
		{
			throw new ArgumentException($"Property type of property info does not match {nameof(TProperty)}.", nameof(propertyInfo));
		}

		// GetGetMethod and GetSetMethod return only public accessors, so a private or absent
		// accessor leaves the delegate null and makes HasGetter or HasSetter false. The delegates
		// take the target object as their first argument.
		getter = (Func<TObject, TProperty>?)propertyInfo.GetGetMethod()?.CreateDelegate(typeof(Func<TObject, TProperty>));
		setter = (Action<TObject, TProperty>?)propertyInfo.GetSetMethod()?.CreateDelegate(typeof(Action<TObject, TProperty>));
	}

	public override SqliteType? SqliteType => typeMapper?.SqliteType;

	public override bool HasGetter => getter != null;
	public override bool HasSetter => setter != null;

	public override object GetParameterValue(object parameterValues)
	{
		ArgumentNullException.ThrowIfNull(parameterValues);

		if (getter == null)
		{
			throw new InvalidOperationException($"Parameter property '{PropertyInfo.Name}' does not have a public getter.");
		}
		if (typeMapper == null)
		{
			throw new InvalidOperationException($"There is no default type mapping for parameter property '{PropertyInfo.Name}'.");
		}

		// The cast throws InvalidCastException when parameterValues is not a TObject.
		TProperty value = getter((TObject)parameterValues);
		return typeMapper.ToConvertedValue(value);
	}

	public override void SetResultValue(object resultValues, SqliteDataReader reader, int ordinal)
	{
		ArgumentNullException.ThrowIfNull(resultValues);
		ArgumentNullException.ThrowIfNull(reader);

		if (setter == null)
		{
			throw new InvalidOperationException($"Result property '{PropertyInfo.Name}' does not have a public setter.");
		}
		if (typeMapper == null)
		{
			throw new InvalidOperationException($"There is no default type mapping for result property '{PropertyInfo.Name}'.");
		}

		// The ordinal is the reader column index chosen by the caller. The mapper reads and
		// converts that column before the setter assigns it.
		var value = typeMapper.ToOriginalValue(reader, ordinal);
		setter((TObject)resultValues, value);
	}
}

internal abstract class CommandProperty
{
	/// <summary>
	/// This is shared across all threads and commands. It holds one wrapper list per inspected
	/// type, built on first request.
	/// </summary>
	private static readonly ConcurrentDictionary<Type, ReadOnlyCollection<CommandProperty>> typeProperties = new();

	public abstract SqliteType? SqliteType { get; }

	/// <summary>
	/// Indicates whether the parameter property has a public getter.
	/// </summary>
	/// <see cref="GetParameterValue(object)"/>
	public abstract bool HasGetter { get; }

	public abstract object GetParameterValue(object parameterValues);

	/// <summary>
	/// Indicates whether the result property has a public setter.
	/// </summary>
	/// <see cref="SetResultValue(object, SqliteDataReader, int)"/>
	public abstract bool HasSetter { get; }

	public abstract void SetResultValue(object resultValues, SqliteDataReader reader, int ordinal);

	protected CommandProperty(PropertyInfo propertyInfo)
	{
		PropertyInfo = propertyInfo ?? throw new ArgumentNullException(nameof(propertyInfo));
	}

	public PropertyInfo PropertyInfo { get; }

	public static IEnumerable<CommandProperty> GetFromType(Type type)
	{
		ArgumentNullException.ThrowIfNull(type);

		// Under concurrent first calls for the same type, GetOrAdd may run the factory more than
		// once. Only one list is stored, and every caller gets that stored list.
		return typeProperties.GetOrAdd(type, static t => CreateFromType(t).ToReadOnlyCollection());
	}

	private static IEnumerable<CommandProperty> CreateFromType(Type type)
	{
		// Inherited public properties are included, and they report the inspected type as their
		// ReflectedType, which is what the generic constructor checks.
		PropertyInfo[] properties = type.GetProperties(BindingFlags.Instance | BindingFlags.Public);
		foreach (PropertyInfo prop in properties)
		{
			// For example, a long Id property on SnapshotRow produces CommandProperty<SnapshotRow,
			// long>, constructed with that PropertyInfo.
			Type propertyType = typeof(CommandProperty<,>).MakeGenericType(type, prop.PropertyType);
			yield return (CommandProperty)Activator.CreateInstance(propertyType, prop)!;
		}
	}
}
