/*
 * Edits the service timeout of a service-process profiler session on top of the shared session
 * form. The form holds the timeout as whole seconds, while the session options hold a TimeSpan.
 * LoadSessionOptions and FillSessionOptions convert between the two, and both need options of type
 * ServiceProcessSessionOptions.
 */
using System;
using WelvoTec.Foundation.Session;
using WelvoTec.UI.Modules.SessionConfigurator.Interfaces.Sessions;
using WelvoTec.UI.Modules.SessionConfigurator.Interfaces.Sessions.ServiceProcess;

namespace WelvoTec.UI.Modules.SessionConfigurator.Implementations.Sessions.ServiceProcess;

internal abstract class ServiceProcessSessionForm : SessionForm, IServiceProcessSessionForm, ISessionForm
{
    /// <summary>
    /// Starts at 30 seconds and keeps that value until LoadSessionOptions overwrites it; null
    /// stands for no timeout.
    /// </summary>
    private int? serviceTimeoutSeconds = 30;
    public int? ServiceTimeoutSeconds
    {
        get { return serviceTimeoutSeconds; }
        set { SetProperty(ref serviceTimeoutSeconds, value); }
    }

    protected ServiceProcessSessionForm(string key, ISessionFormDependencies baseDependencies, IServiceProcessSessionFormDependencies serviceProcessDependencies, IServiceProcessSessionFormSettings formSettings, SessionFormFlags flags = SessionFormFlags.None)
        : base(key, baseDependencies, formSettings, flags)
    {
        ArgumentNullException.ThrowIfNull(serviceProcessDependencies);
    }

    public override void LoadSessionOptions(ProfilerSessionOptions sessionOptions)
    {
        ArgumentNullException.ThrowIfNull(sessionOptions);
        // The cast runs before the base load, so options of another type throw
        // InvalidCastException before any shared field is changed.
        ServiceProcessSessionOptions serviceProcessSessionOptions = (ServiceProcessSessionOptions)sessionOptions;
        base.LoadSessionOptions(sessionOptions);
        // TotalSeconds is cut to whole seconds, so 90.7 seconds loads as 90; a missing timeout
        // stays null.
        ServiceTimeoutSeconds = (int?)serviceProcessSessionOptions.ServiceTimeout?.TotalSeconds;
    }

    protected override void FillSessionOptions(ProfilerSessionOptions sessionOptions)
    {
        ArgumentNullException.ThrowIfNull(sessionOptions);
        ServiceProcessSessionOptions serviceProcessSessionOptions = (ServiceProcessSessionOptions)sessionOptions;
        base.FillSessionOptions(sessionOptions);
        // Reverses the load: 45 becomes a 45-second TimeSpan, and null clears the timeout.
        serviceProcessSessionOptions.ServiceTimeout = ((!ServiceTimeoutSeconds.HasValue) ? null : new TimeSpan?(TimeSpan.FromSeconds(ServiceTimeoutSeconds.Value)));
    }
}
