// Stand-in for ActiproSoftware's visual tree helpers.
using System.Windows;
using System.Windows.Media;

namespace ActiproSoftware.Windows.Media;

public static class VisualTreeHelperExtended
{
    /// <summary>Returns the visual descendants of <paramref name="element"/> of type T, depth first.</summary>
    public static IEnumerable<T> GetAllDescendants<T>(this DependencyObject element) where T : DependencyObject
    {
        ArgumentNullException.ThrowIfNull(element);
        var stack = new Stack<DependencyObject>();
        stack.Push(element);
        while (stack.Count > 0)
        {
            var current = stack.Pop();
            var count = current is Visual or System.Windows.Media.Media3D.Visual3D ? VisualTreeHelper.GetChildrenCount(current) : 0;
            for (var i = count - 1; i >= 0; i--)
            {
                var child = VisualTreeHelper.GetChild(current, i);
                if (child is T match)
                {
                    yield return match;
                }
                stack.Push(child);
            }
        }
    }
}
