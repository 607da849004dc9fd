/*
 * Contract for one node in a tree of processes, where child nodes come from Items and every
 * process detail after Name is nullable, so a node can lack any of them.
 */
using System.ComponentModel;
using System.Windows.Media;

namespace WelvoTec.UI.Modules.SessionConfigurator.Interfaces.Sessions.Attach.Process;

internal interface IProcessItem : INotifyPropertyChanged
{
  string Name { get; }
  bool IsExpanded { get; set; }
  bool IsSelected { get; set; }
  IReadOnlyList<IProcessItem> Items { get; }
  int? ProcessId { get; }
  string? ExecutableFileName { get; }
  string? Description { get; }
  ImageSource? Icon { get; }
  bool? Is64Bit { get; }
  string? Type { get; }
}
