// Stand-in for ActiproSoftware's pointer wheel event arguments.
using System.Windows.Input;

namespace ActiproSoftware.Windows.Input;

public class InputPointerWheelEventArgs(MouseWheelEventArgs mouseWheelEventArgs) : InputPointerEventArgs(mouseWheelEventArgs);
