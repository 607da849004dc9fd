/*
 * Key-value store where values equal to the caller's default are not kept, so a missing key reads
 * back as that default.
 */
namespace WelvoTec.UI.Core.Mvvm;

internal class StateContainer : IStateContainer
{
    private readonly Dictionary<object, object?> values = [];

    public void Clear() => values.Clear();

    public T GetValue<T>(object key, T defaultValue)
    {
        ArgumentNullException.ThrowIfNull(key);

        if (values.TryGetValue(key, out var value))
            return (T)value!;

        return defaultValue;
    }

    public bool SetValue<T>(object key, T value, T defaultValue)
    {
        ArgumentNullException.ThrowIfNull(key);
        var comparer = EqualityComparer<T>.Default;
        var oldValue = GetValue(key, defaultValue);
        // Returns false when nothing changes; e.g. setting 5 with default 0 stores 5, then setting
        // 0 removes the key.
        if (comparer.Equals(value, oldValue))
            return false;
        if (comparer.Equals(value, defaultValue))
            values.Remove(key);
        else
            values[key] = value;
        return true;
    }
}
