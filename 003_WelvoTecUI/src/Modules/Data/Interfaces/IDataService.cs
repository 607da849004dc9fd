/*
 * Exposes the current data state through a service that raises property-change notifications.
 */
using System.ComponentModel;

namespace WelvoTec.UI.Modules.Data.Interfaces;

interface IDataService : INotifyPropertyChanged
{
    IDataState Data { get; }
}
