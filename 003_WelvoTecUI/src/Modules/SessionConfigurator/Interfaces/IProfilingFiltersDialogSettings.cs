using WelvoTec.UI.Core.Mvvm;

namespace WelvoTec.UI.Modules.SessionConfigurator.Interfaces;

/// <summary>
/// Size and position of the profiling filters dialog.
/// </summary>
internal interface IProfilingFiltersDialogSettings : IDialogSettings;
