/*
 * Exposes the three standard ASPNETCORE_ENVIRONMENT names, and GetDefaultEnvironments returns them
 * as a new array in Development, Staging, Production order.
 */
namespace WelvoTec.Foundation.Session;

/// <summary>
/// Contains helpers for handling ASPNETCORE_ENVIRONMENT values.
/// </summary>
public static class AspNetCoreEnvironments
{
    public static string Development => "Development";
    public static string Staging => "Staging";
    public static string Production => "Production";

    public static string[] GetDefaultEnvironments()
    {
        return new string[] { Development, Staging, Production };
    }
}
