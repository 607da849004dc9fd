namespace WelvoTec.Foundation.Session.Filtering.Serialization;

internal sealed partial class ProfilingFilterMessage
{
    /// <summary>
    /// Restores the filter that the message describes, by its sub-type.
    /// </summary>
    public ProfilingFilter ToFilter()
    {
        return SubTypeCase switch
        {
            SubTypeOneofCase.NamespaceFilter => new NamespaceFilter(NamespaceFilter.Namespace, NamespaceFilter.Recursive, (Filtering.ProfilingLevel)Level),
            _ => throw new InvalidOperationException($"Unknown profiling filter type '{SubTypeCase}'."),
        };
    }
}
