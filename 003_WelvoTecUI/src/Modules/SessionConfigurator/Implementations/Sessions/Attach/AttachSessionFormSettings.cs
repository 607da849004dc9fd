using WelvoTec.UI.Modules.SessionConfigurator.Interfaces.Sessions.Attach;

namespace WelvoTec.UI.Modules.SessionConfigurator.Implementations.Sessions.Attach;

/// <summary>
/// Provides the settings of form classes implementing <see cref="AttachSessionForm"/>.
/// </summary>
internal abstract class AttachSessionFormSettings() : SessionFormSettings, IAttachSessionFormSettings
{
}
