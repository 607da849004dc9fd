// Stand-in for the maker's activation token. A token is signed by the licence server, whose key
// can't be had: DecodeAsync refuses every token, so no token reaches the licence checks.
namespace WelvoTec.Web.Client.Licensing;

public sealed class ActivationToken
{
    private ActivationToken()
    {
    }

    public string ActivationId { get; private init; } = string.Empty;

    public string LicenseKey { get; private init; } = string.Empty;

    public LicenseType LicenseType { get; private init; }

    public ActivationStatus ActivationStatus { get; private init; }

    public DateTimeOffset? ExpirationTime { get; private init; }

    public DateTimeOffset? MaxReleaseTime { get; private init; }

    public string MachineFingerprint { get; private init; } = string.Empty;

    public string UserFingerprint { get; private init; } = string.Empty;

    public bool IsExpired => ExpirationTime is { } expirationTime && expirationTime <= DateTimeOffset.Now;

    public bool IsReleaseAllowed(DateTimeOffset releaseTime) => MaxReleaseTime is not { } maxReleaseTime || releaseTime <= maxReleaseTime;

    /// <summary>Verifies and decodes an encoded token; always refused, the licence server's key not being available.</summary>
    public static Task<ActivationToken> DecodeAsync(string encodedToken, CancellationToken cancellationToken = default)
    {
        ArgumentNullException.ThrowIfNull(encodedToken);
        cancellationToken.ThrowIfCancellationRequested();
        return Task.FromException<ActivationToken>(new InvalidDataException("The activation token cannot be verified: the licence server's key is not available."));
    }
}
