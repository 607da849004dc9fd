/*
 * An attach session form that adds a process selector model.
 */
using WelvoTec.UI.Modules.SessionConfigurator.Interfaces.Sessions.Attach;
using WelvoTec.Foundation.Session;
using WelvoTec.Foundation.Session.Filtering;

namespace WelvoTec.UI.Modules.SessionConfigurator.Interfaces.Sessions.Attach.Process;

interface IAttachToProcessSessionForm : IAttachSessionForm
{
    IProcessSelectorModel ProcessSelector { get; }
}
