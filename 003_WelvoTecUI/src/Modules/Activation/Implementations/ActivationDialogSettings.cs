/*
 * Gives the activation dialog a fixed 500 by 350 size through the shared DialogSettings base.
 */
using WelvoTec.UI.Core.Mvvm;
using WelvoTec.UI.Modules.Activation.Interfaces;

namespace WelvoTec.UI.Modules.Activation.Implementations;

internal class ActivationDialogSettings : DialogSettings, IActivationDialogSettings
{
    public ActivationDialogSettings()
        : base(500, 350)
    {
    }
}
