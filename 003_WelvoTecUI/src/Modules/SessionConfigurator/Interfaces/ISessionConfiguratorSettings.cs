/*
 * Stores the key of the active session form, which may be null.
 */
namespace WelvoTec.UI.Modules.SessionConfigurator.Interfaces;

interface ISessionConfiguratorSettings
{
    string? ActiveSessionFormKey { get; set; }
}
