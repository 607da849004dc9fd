using System;

namespace WelvoTec.Foundation.Data.Reading;

/// <summary>
/// Represents an abstract base class for a type that reads data from a <see cref="IProfilerDatabaseConnection"/>.
/// </summary>
public abstract class ProfilingReader : IProfilingReader
{
    /// <summary>
    /// Initializes a new <see cref="ProfilingReader"/> instance.
    /// </summary>
    /// <param name="connection">A <see cref="IProfilerDatabaseConnection"/> instance used for communicating with the database.</param>
    /// <exception cref="ArgumentNullException"><paramref name="connection"/> is <see langword="null"/>.</exception>
    protected ProfilingReader(IProfilerDatabaseConnection connection)
    {
        // All readers share this one connection; the reader does not dispose it.
        Connection = connection ?? throw new ArgumentNullException(nameof(connection));
    }

    /// <summary>
    /// Gets the connection to the profiler database.
    /// </summary>
    /// <value>An <see cref="IProfilerDatabaseConnection"/> instance containing the profiler database connection.</value>
    public IProfilerDatabaseConnection Connection { get; }
}
