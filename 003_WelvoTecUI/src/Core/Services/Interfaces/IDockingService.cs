using System.Collections.Generic;
using WelvoTec.UI.Core.Mvvm.Docking;

namespace WelvoTec.UI.Core.Services.Interfaces;

/// <summary>
/// Defines a service for tool windows. 
/// </summary>
internal interface IDockingService
{
    /// <summary>
    /// Gets a list of <see cref="ToolView"/> objects currently active in the system.
    /// </summary>
    IList<ToolView> ToolViews { get; }
}
