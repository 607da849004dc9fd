// Stand-in for IIS's Microsoft.Web.Administration (not served): works on an applicationHost.config file; it finds no IIS here.
namespace Microsoft.Web.Administration;

/// <summary>
/// An application pool of the configuration. Without IIS running here its state is Unknown, and
/// starting or stopping it changes nothing.
/// </summary>
public sealed class ApplicationPool : ConfigurationElement
{
    public string? Name => this["name"] as string;

    public ObjectState State => ObjectState.Unknown;

    public ObjectState Start() => State;

    public ObjectState Stop() => State;
}
