// Stand-in for the maker's "licence activated" tracking event.
using WelvoTec.Web.Client.Licensing;

namespace WelvoTec.Web.Client.Tracking.Events;

public class LicenseActivatedEvent(ActivationToken token, LicenseActivationMethod method) : TrackingEvent("License Activated")
{
    public ActivationToken Token { get; } = token ?? throw new ArgumentNullException(nameof(token));

    public LicenseActivationMethod Method { get; } = method;

    public override object? Properties => new { Token.LicenseType, Method };
}
