using WelvoTec.Foundation.Session.Filtering.Serialization;

namespace WelvoTec.Foundation.Session.Filtering;

/// <summary>
/// Selects the methods of the types in a namespace, and with <see cref="Recursive"/> those of its
/// nested namespaces too.
/// </summary>
public class NamespaceFilter : ProfilingFilter
{
    public NamespaceFilter(string @namespace, bool recursive, ProfilingLevel level = default)
        : base(level)
    {
        Namespace = @namespace ?? throw new ArgumentNullException(nameof(@namespace));
        Recursive = recursive;
    }

    public string Namespace { get; }

    public bool Recursive { get; }

    private protected override void FillMessage(ProfilingFilterMessage message)
    {
        ArgumentNullException.ThrowIfNull(message);

        message.NamespaceFilter = new NamespaceFilterMessage { Namespace = Namespace, Recursive = Recursive };
    }
}
