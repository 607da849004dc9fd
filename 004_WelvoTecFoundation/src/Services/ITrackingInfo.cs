/*
 * Exposes an optional user identifier, which may be null.
 */
namespace WelvoTec.Foundation.Services;

public interface ITrackingInfo
{
    string? UserId { get; }
}
