/*
 * Call list settings holding a bindable list of recent search texts, with change notification.
 */
using WelvoTec.UI.Core.Collections;
using System.ComponentModel;

namespace WelvoTec.UI.Modules.CallList.Interfaces;

internal interface ICallListSettings : INotifyPropertyChanged
{
    BindableCollection<string> RecentSearchTexts { get; }
}
