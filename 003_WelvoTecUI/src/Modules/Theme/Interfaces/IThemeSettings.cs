/*
 * Notifying settings that hold an optional theme name.
 */
using System.ComponentModel;

namespace WelvoTec.UI.Modules.Theme.Interfaces;

internal interface IThemeSettings : INotifyPropertyChanged
{
  string? ThemeName { get; set; }
}
