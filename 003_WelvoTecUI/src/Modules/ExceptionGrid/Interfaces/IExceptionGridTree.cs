/*
 * An exception grid tree bound to a session database, holding a settable maximum item throw count,
 * the display programming language, the exception string service and a messenger.
 */
using CommunityToolkit.Mvvm.Messaging;
using WelvoTec.UI.Core.Common;
using WelvoTec.UI.Modules.Session.Interfaces;
using WelvoTec.UI.Modules.TreeList.Interfaces;

namespace WelvoTec.UI.Modules.ExceptionGrid.Interfaces;

interface IExceptionGridTree : ITreeListTree
{
    ISessionDatabase Database { get; }
    double MaxItemThrowCount { get; set; }
    ProgrammingLanguage DisplayProgrammingLanguage { get; }
    IExceptionStringService ExceptionStringService { get; }
    IMessenger Messenger { get; }
}
