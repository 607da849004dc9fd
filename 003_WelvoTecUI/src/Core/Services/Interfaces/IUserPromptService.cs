using System.Threading.Tasks;
using ActiproSoftware.Windows.Controls;

namespace WelvoTec.UI.Core.Services.Interfaces;

/// <summary>
/// Defines a service for displaying content from a <see cref="UserPromptControl"/>
/// control in a dialog window. 
/// </summary>
internal interface IUserPromptService
{
    /// <summary>
    /// Shows the content of the specified <see cref="UserPromptControl"/> control
    /// in a dialog window and returns the user prompt result.
    /// </summary>
    Task<UserPromptStandardResult> ShowUserPromptAsync(UserPromptControl userPromptControl);
}
