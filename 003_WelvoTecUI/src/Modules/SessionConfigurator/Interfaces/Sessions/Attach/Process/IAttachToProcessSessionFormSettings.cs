/*
 * Settings for the attach-to-process form that add recent and current search texts, widths for the
 * name, process id, description and type columns, and a bindable collection of serializable sort
 * descriptions for the process list.
 */
using WelvoTec.UI.Modules.SessionConfigurator.Interfaces.Sessions.Attach;
using WelvoTec.Foundation.Session;
using WelvoTec.Foundation.Session.Filtering;
using WelvoTec.UI.Core.Collections;
using WelvoTec.UI.Core.Common;

namespace WelvoTec.UI.Modules.SessionConfigurator.Interfaces.Sessions.Attach.Process;

interface IAttachToProcessSessionFormSettings : IAttachSessionFormSettings
{
    BindableCollection<string> RecentSearchTexts { get; }
    string? SearchText { get; set; }

    double NameColumnWidth { get; set; }
    double ProcessIdColumnWidth { get; set; }
    double DescriptionColumnWidth { get; set; }
    double TypeColumnWidth { get; set; }

    BindableCollection<SerializableSortDescription> ProcessSortDescriptions { get; }
}
