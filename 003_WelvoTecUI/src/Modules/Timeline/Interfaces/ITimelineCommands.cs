/*
 * Commands to reset the timeline zoom and to select all.
 */
using System.Windows.Input;

namespace WelvoTec.UI.Modules.Timeline.Interfaces;

internal interface ITimelineCommands
{
  ICommand ResetZoom { get; }
  ICommand SelectAll { get; }
}
