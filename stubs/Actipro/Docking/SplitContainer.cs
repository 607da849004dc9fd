// Stand-in for ActiproSoftware's SplitContainer: a stack of slots whose sizes can be set as ratios.
using System.Windows;
using System.Windows.Controls;

namespace ActiproSoftware.Windows.Controls.Docking;

public class SplitContainer : StackPanel
{
    /// <summary>Sizes the children along <see cref="StackPanel.Orientation"/> to the given ratios of the container.</summary>
    public void ResizeSlots(double[] ratios)
    {
        ArgumentNullException.ThrowIfNull(ratios);
        for (var i = 0; i < ratios.Length && i < Children.Count; i++)
        {
            if (Children[i] is FrameworkElement child)
            {
                if (Orientation == Orientation.Vertical)
                {
                    child.Height = ratios[i] * ActualHeight;
                }
                else
                {
                    child.Width = ratios[i] * ActualWidth;
                }
            }
        }
    }
}
