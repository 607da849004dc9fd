using System.ComponentModel;
using WelvoTec.Foundation.Common;
using WelvoTec.UI.Core.Common;

namespace WelvoTec.UI.Core.Services.Interfaces;

/// <summary>
/// Define a service for maintaining global settings used by the application. 
/// </summary>
internal interface IGlobalSettings : INotifyPropertyChanged
{
    /// <summary>
    /// Gets or sets the display time type.
    /// </summary>
    ProfilerTimeType DisplayTimeType { get; set; }

    /// <summary>
    /// Gets or sets the display time format.
    /// </summary>
    ProfilerTimeFormat DisplayTimeFormat { get; set; }

    /// <summary>
    /// Gets or sets the display programming language.
    /// </summary>
    ProgrammingLanguage DisplayProgrammingLanguage { get; set; }
}
