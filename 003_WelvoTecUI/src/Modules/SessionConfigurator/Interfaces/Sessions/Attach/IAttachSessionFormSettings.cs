namespace WelvoTec.UI.Modules.SessionConfigurator.Interfaces.Sessions.Attach;

/// <summary>
/// Saved settings of the attach session forms.
/// </summary>
internal interface IAttachSessionFormSettings : ISessionFormSettings;
