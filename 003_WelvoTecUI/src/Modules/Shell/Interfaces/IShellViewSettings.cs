/*
 * Notifying settings that keep the dock site layout as an optional string.
 */
using System.ComponentModel;

namespace WelvoTec.UI.Modules.Shell.Interfaces;

internal interface IShellViewSettings : INotifyPropertyChanged
{
  string? DockSiteLayout { get; set; }
}
