/*
 * Shared context for a call grid tree. It is a sortable tree list that raises property changes and
 * must be disposed. It carries the session database, total time and per-item maxima, the display
 * time type, time format and programming language, and the icon, string and messenger services its
 * items draw on.
 */
using WelvoTec.Foundation.Common;
using WelvoTec.UI.Core.Common;
using WelvoTec.UI.Modules.Session.Interfaces;
using WelvoTec.UI.Modules.TreeList.Interfaces;
using CommunityToolkit.Mvvm.Messaging;
using System;
using System.ComponentModel;

namespace WelvoTec.UI.Modules.CallGrid.Interfaces;

internal interface ICallGridTree : ITreeListTree, INotifyPropertyChanged, ITreeListSortable, IDisposable
{
    ISessionDatabase Database { get; }

    /// <summary>
    /// Settable, like the two maxima below it, while the display choices are read-only.
    /// </summary>
    ProfilerTimeSpan TotalTime { get; set; }

    ProfilerTimeTuple MaxItemTime { get; set; }

    double MaxItemHitCount { get; set; }

    ProfilerTimeType DisplayTimeType { get; }

    ProfilerTimeFormat DisplayTimeFormat { get; }

    ProgrammingLanguage DisplayProgrammingLanguage { get; }

    ICallIconService CallIconService { get; }

    ICallStringService CallStringService { get; }

    IMessenger Messenger { get; }
}
