/*
 * Registers a singleton Func<TService> that resolves TService from the provider on each call, so
 * consumers can fetch the service later; TService's own registration decides which instance comes
 * back.
 */
using Microsoft.Extensions.DependencyInjection;

namespace WelvoTec.UI.Core.Helpers;

internal static class ServiceCollectionExtensions
{
    public static IServiceCollection AddFunc<TService>(this IServiceCollection services)
    {
        ArgumentNullException.ThrowIfNull(services, nameof(services));

        return services.AddSingleton<Func<TService>>(provider => () => provider.GetRequiredService<TService>());
    }
}
