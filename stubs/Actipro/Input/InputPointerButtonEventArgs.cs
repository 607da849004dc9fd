// Stand-in for ActiproSoftware's pointer button event arguments.
using System.Windows.Input;

namespace ActiproSoftware.Windows.Input;

public class InputPointerButtonEventArgs(MouseButtonEventArgs mouseButtonEventArgs) : InputPointerEventArgs(mouseButtonEventArgs);
