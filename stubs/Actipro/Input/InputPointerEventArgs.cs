// Stand-in for ActiproSoftware's pointer event arguments (wrapping WPF's mouse event arguments).
using System.Windows;
using System.Windows.Input;

namespace ActiproSoftware.Windows.Input;

public class InputPointerEventArgs(MouseEventArgs mouseEventArgs) : EventArgs
{
    public MouseEventArgs MouseEventArgs { get; } = mouseEventArgs ?? throw new ArgumentNullException(nameof(mouseEventArgs));

    public Point GetPosition(IInputElement relativeTo) => MouseEventArgs.GetPosition(relativeTo);
}
