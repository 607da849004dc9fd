using CommunityToolkit.Mvvm.Input;
using WelvoTec.UI.Core.Mvvm;

namespace WelvoTec.UI.Modules.About.Interfaces;

/// <summary>
/// Defines the public API for a ViewModel used to hold information displayed
/// in the About dialog.
/// </summary>
internal interface IAboutViewModel : IDialogViewModel
{
    /// <summary>
    /// Gets the title of the product.
    /// </summary>
    string ProductName { get; }

    /// <summary>
    /// Gets the product version.
    /// </summary>
    string Version { get; }

    /// <summary>
    /// Gets the release date.
    /// </summary>
    string ReleaseTime { get; }

    /// <summary>
    /// Gets the copyright summary.
    /// </summary>
    string Copyright { get; }

    /// <summary>
    /// Gets a short description of the registered licensee.
    /// </summary>
    string License { get; }

    /// <summary>
    /// Gets the command to execute when the Ok button is clicked.
    /// </summary>
    IRelayCommand OkCommand { get; }

    /// <summary>
    /// Gets the command to execute when the view license terms button is clicked.
    /// </summary>
    IAsyncRelayCommand ViewLicenseTermsCommand { get; }
}
