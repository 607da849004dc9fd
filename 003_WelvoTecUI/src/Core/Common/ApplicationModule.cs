using Microsoft.Extensions.DependencyInjection;
using System;

namespace WelvoTec.UI.Core.Common;

/// <summary>
/// Represents an application module.
/// </summary>
internal abstract class ApplicationModule
{
    /// <summary>
    /// Configures application services.
    /// </summary>
    /// <param name="services">Collection if services to configure.</param>
    public abstract void ConfigureServices(IServiceCollection services);

    /// <summary>
    /// Performs module initialization after services are configured.
    /// </summary>
    /// <param name="services">Services.</param>
    public abstract void OnInitialized(IServiceProvider services);
}
