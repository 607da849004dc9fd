/*
 * Flag values choosing which range ends drag; Both combines Start and End.
 */
using System;

namespace WelvoTec.UI.Core.Controls;

[Flags]
internal enum RangeDragMode
{
    None = 0x00,
    Start = 0x01,
    End = 0x02,
    Both = Start | End
}
