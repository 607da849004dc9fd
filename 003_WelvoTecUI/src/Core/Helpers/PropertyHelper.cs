/*
 * Reads the PropertyInfo out of a lambda such as x => x.Name and derives from it the property's
 * name or delegates bound to its accessors. Every member goes through GetPropertyInfo, so all of
 * them share its rule that the lambda body must be a direct property access.
 */
using System.Linq.Expressions;
using System.Reflection;

namespace WelvoTec.UI.Core.Helpers;

internal static class PropertyHelper
{
    public static string GetPropertyName<TObject, TProperty>(Expression<Func<TObject, TProperty>> property)
    {
        ArgumentNullException.ThrowIfNull(property, nameof(property));

        return GetPropertyInfo(property).Name;
    }

    public static PropertyInfo GetPropertyInfo<TObject, TProperty>(Expression<Func<TObject, TProperty>> property)
    {
        ArgumentNullException.ThrowIfNull(property, nameof(property));

        // Only a bare member access to a property passes. A field, a method call, or a body
        // wrapped in a conversion throws ArgumentException. A conversion appears, for example,
        // when an int property is read in a lambda typed to return object.
        if (property.Body is MemberExpression me && me.Member is PropertyInfo pi)
        {
            return pi;
        }

        throw new ArgumentException("Expression is not a property.", nameof(property));
    }

    public static Func<TObject, TProperty> CreatePropertyGetter<TObject, TProperty>(Expression<Func<TObject, TProperty>> property)
    {
        ArgumentNullException.ThrowIfNull(property, nameof(property));

        // GetGetMethod returns only a public getter, so a private or missing one throws. The
        // delegate is open-instance: its first argument is the object to read from.
        MethodInfo getMethod = GetPropertyInfo(property).GetGetMethod() ?? throw new ArgumentException("Property does not have a get method.");
        return (Func<TObject, TProperty>)getMethod.CreateDelegate(typeof(Func<TObject, TProperty>));
    }

    public static Action<TObject, TProperty> CreatePropertySetter<TObject, TProperty>(Expression<Func<TObject, TProperty>> property)
    {
        ArgumentNullException.ThrowIfNull(property, nameof(property));

        // As with the getter, only a public setter qualifies; the delegate takes the target object
        // first, then the value.
        MethodInfo setMethod = GetPropertyInfo(property).GetSetMethod() ?? throw new ArgumentException("Property does not have a set method.");
        return (Action<TObject, TProperty>)setMethod.CreateDelegate(typeof(Action<TObject, TProperty>));
    }
}
