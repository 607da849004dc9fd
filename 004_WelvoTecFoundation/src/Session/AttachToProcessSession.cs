using System.Collections.ObjectModel;
using WelvoTec.Shared;

namespace WelvoTec.Foundation.Session;

/// <summary>
/// A profiler session that profiles one or more existing processes.
/// </summary>
public class AttachToProcessSession : AttachSession
{
    /// <summary>
    /// Initializes a new profiler session.
    /// </summary>
    /// <param name="options">The options to use when starting the session.</param>
    /// <exception cref="ArgumentNullException"><paramref name="options"/> is <see langword="null"/>.</exception>
    public AttachToProcessSession(AttachToProcessSessionOptions options)
        : base(options)
    {
        ArgumentNullException.ThrowIfNull(options);

        // The ids are copied, so changes to the options after the session is created are not seen;
        // duplicates are kept here and removed only when attaching.
        ProcessIds = options.ProcessIds.ToReadOnlyCollection();
    }

    /// <summary>
    /// Gets the process IDs to attach to.
    /// </summary>
    public ReadOnlyCollection<int> ProcessIds { get; }

    /// <summary>
    /// Returns the process ids to attach asynchronously.
    /// </summary>
    /// <param name="cancellationToken">The cancellation token.</param>
    /// <returns>
    /// A task that represents the asynchronous operation.
    /// The task result contains a sequence of process ids to attach.
    /// </returns>
    protected override Task<int[]> GetProcessIdsToAttachAsync(CancellationToken cancellationToken)
    {
        return Task.FromResult(ProcessIds.ToArray());
    }
}
