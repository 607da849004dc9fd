// Stand-in for the maker's tracking event: a named event with properties.
namespace WelvoTec.Web.Client.Tracking;

public abstract class TrackingEvent(string name)
{
    public string Name { get; } = name ?? throw new ArgumentNullException(nameof(name));

    public abstract object? Properties { get; }
}
