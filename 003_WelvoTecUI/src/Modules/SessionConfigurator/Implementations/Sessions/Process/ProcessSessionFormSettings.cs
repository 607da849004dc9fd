/*
 * Empty abstract base that ties shared session form settings to the process settings interface.
 */
using WelvoTec.UI.Modules.SessionConfigurator.Interfaces.Sessions.Process;

namespace WelvoTec.UI.Modules.SessionConfigurator.Implementations.Sessions.Process;

internal abstract class ProcessSessionFormSettings : SessionFormSettings, IProcessSessionFormSettings {

}
