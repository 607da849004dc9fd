/*
 * Selects the option whose Value equals a given value by default equality; Select throws when none
 * matches, SelectOrClear clears the selection instead.
 */
namespace WelvoTec.UI.Core.Mvvm;

internal static class SelectorExtensions
{
    public static void Select<TValue>(this ISelectorModel<IOption<TValue>> selector, TValue value)
    {
        ArgumentNullException.ThrowIfNull(selector);
        var comparer = EqualityComparer<TValue>.Default;
        selector.SelectedItem = selector.Items.First(item => comparer.Equals(item.Value, value));
    }

    public static void SelectOrClear<TValue>(this ISelectorModel<IOption<TValue>> selector, TValue value)
    {
        ArgumentNullException.ThrowIfNull(selector);
        var comparer = EqualityComparer<TValue>.Default;
        // No match yields null, which clears SelectedItem.
        selector.SelectedItem = selector.Items.FirstOrDefault(item => comparer.Equals(item.Value, value));
    }
}
