/*
 * A session form covering its key, name and icon, activation and elevation consent, the settings
 * and sub-models that make up the profiling options, loading and producing ProfilerSessionOptions,
 * saving settings, validation, start confirmation and close checks.
 */
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using FluentValidation.Results;
using WelvoTec.Foundation.Session;
using WelvoTec.Foundation.Session.Filtering;
using WelvoTec.UI.Core.Mvvm;

namespace WelvoTec.UI.Modules.SessionConfigurator.Interfaces.Sessions;

interface ISessionForm : IViewModel
{
    string? Key { get; }
    string? Name { get; }
    ResourceKey? LargeIcon { get; }

    bool IsActive { get; set; }
    bool IsElevationConsentRequired { get; }

    ISessionFormSettings FormSettings { get; }
    IProfilingModeModel ProfilingMode { get; }
    IMethodFilterModel MethodFilter { get; }
    IProfilingLevelModel ProfilingLevel { get; }
    IProfilingFlagsModel ProfilingFlags { get; }
    IReadOnlyList<ProfilingFilter> ProfilingFilters { get; }
    ICommand EditProfilingFiltersCommand { get; }

    /// <summary>
    /// This tests whether given options fit this form, while LoadSessionOptions and
    /// ToSessionOptions move options into and out of the form.
    /// </summary>
    bool CanLoadSessionOptions(ProfilerSessionOptions sessionOptions);
    void LoadSessionOptions(ProfilerSessionOptions sessionOptions);
    ProfilerSessionOptions ToSessionOptions();

    void SaveSettings();
    ValidationResult Validate();
    Task<bool> ConfirmSessionStartAsync(CancellationToken cancellationToken = default);

    /// <summary>
    /// The dialogResult parameter is nullable, so a close that has no dialog result is also passed
    /// in.
    /// </summary>
    Task<bool> CanCloseAsync(bool? dialogResult, CancellationToken cancellationToken = default);
}
