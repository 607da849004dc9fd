/*
 * Change-notifying settings for the temporary database directory and for whether the time range
 * hint has been displayed.
 */
using System.ComponentModel;

namespace WelvoTec.UI.Modules.Session.Interfaces;

interface ISessionSettings : INotifyPropertyChanged
{
    string? TemporaryDatabaseDirectory { get; set; }
    bool SelectTimeRangeHintDisplayed { get; set; }
}
