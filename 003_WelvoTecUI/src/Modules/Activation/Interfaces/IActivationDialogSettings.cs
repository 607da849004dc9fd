using WelvoTec.UI.Core.Mvvm;

namespace WelvoTec.UI.Modules.Activation.Interfaces;

/// <summary>
/// Defines settings for the activation dialog's position and size.
/// </summary>
internal interface IActivationDialogSettings : IDialogSettings;
