/*
 * Change-notifying settings that hold a bindable collection of recent search texts.
 */
using System.ComponentModel;
using WelvoTec.UI.Core.Collections;

namespace WelvoTec.UI.Modules.ExceptionList.Interfaces;

interface IExceptionListSettings : INotifyPropertyChanged
{
    BindableCollection<string> RecentSearchTexts { get; }
}
