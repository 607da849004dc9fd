using WelvoTec.UI.Modules.SessionConfigurator.Interfaces.Sessions.Attach;

namespace WelvoTec.UI.Modules.SessionConfigurator.Implementations.Sessions.Attach;

/// <summary>
/// Provides the dependencies of <see cref="AttachSessionForm"/>.
/// </summary>
internal class AttachSessionFormDependencies : IAttachSessionFormDependencies
{
}
