using WelvoTec.Foundation.Session.Filtering.Serialization;

namespace WelvoTec.Foundation.Session.Filtering;

/// <summary>
/// A filter that the profiler core applies to the methods it profiles when the session profiles
/// custom methods; each filter may carry its own profiling level.
/// </summary>
public abstract class ProfilingFilter
{
    protected ProfilingFilter(ProfilingLevel level)
    {
        Level = level;
    }

    /// <summary>
    /// Gets the profiling level of the filter; the default None leaves the session's level.
    /// </summary>
    public ProfilingLevel Level { get; }

    /// <summary>
    /// Converts the filter to a serializable message.
    /// </summary>
    internal ProfilingFilterMessage ToMessage()
    {
        var message = new ProfilingFilterMessage { Level = (Serialization.ProfilingLevel)Level };
        FillMessage(message);
        return message;
    }

    /// <summary>
    /// Subclasses set their own sub-message.
    /// </summary>
    private protected abstract void FillMessage(ProfilingFilterMessage message);
}
