using System;
using System.Collections.Generic;
using System.Threading;
using WelvoTec.Foundation.Common;
using WelvoTec.Foundation.Data.Entities;
using WelvoTec.Shared;

namespace WelvoTec.Foundation.Data.Reading;

/// <summary>
/// Represents an abstract type that can visit significant call tree nodes only.
/// </summary>
public abstract class SignificantCallTreeStatisticVisitor : CallTreeStatisticVisitor
{
    /// <summary>
    /// Represents the default node limit before the will considered insiginificant and all nodes are visited.
    /// </summary>
    public const long DefaultNodeLimit = 30000;

    /// <summary>
    /// Represents the default significant time factor for determining if a node if significant.
    /// </summary>
    public const double DefaultSignificantTimeFactor = 0.001;

    /// <summary>
    /// Both counters are reset in BeginVisit, so one instance should not run overlapping walks.
    /// </summary>
    private long totalNodeCount;
    private long processedNodeCount;

    /// <summary>
    /// Initializes a new <see cref="SignificantCallTreeStatisticVisitor"/> instance without a progress callback.
    /// </summary>
    /// <param name="nodeReader">The <see cref="ICallTreeNodeReader"/> instance used for visiting call tree nodes.</param>
    /// <param name="statisticReader">An instance implementing <see cref="ICallTreeStatisticReader"/> that can enumerate call tree nodes</param>
    /// <param name="timeRange">The time range that will be used to filter the returned statistics.</param>
    /// <param name="significantTime">The significant time used to determine if a call tree node is significant enough to visit.</param>
    /// <exception cref="ArgumentNullException">
    /// <paramref name="nodeReader"/> is <see langword="null"/>.
    /// <para>-or-</para>
    /// <paramref name="statisticReader"/> is <see langword="null"/>.
    /// <para>-or-</para>
    /// <paramref name="significantTime"/> is <see langword="null"/>.
    /// </exception>
    protected SignificantCallTreeStatisticVisitor(
        ICallTreeNodeReader nodeReader,
        ICallTreeStatisticReader statisticReader,
        Range<PreciseTimeSpan> timeRange,
        ProfilerTimeSpan significantTime)
        : this(nodeReader, statisticReader, timeRange, significantTime, null)
    {
    }

    /// <summary>
    /// Initializes a new <see cref="SignificantCallTreeStatisticVisitor"/> instance with a progress callback.
    /// </summary>
    /// <param name="nodeReader">The <see cref="ICallTreeNodeReader"/> instance used for visiting call tree nodes.</param>
    /// <param name="statisticReader">An instance implementing <see cref="ICallTreeStatisticReader"/> that can enumerate call tree nodes</param>
    /// <param name="timeRange">The time range that will be used to filter the returned statistics.</param>
    /// <param name="significantTime">The significant time used to determine if a call tree node is significant enough to visit.</param>
    /// <param name="progress">The <see cref="IProgress{T}"/> callback that is used to report progress while visiting call tree nodes.</param>
    /// <exception cref="ArgumentNullException">
    /// <paramref name="nodeReader"/> is <see langword="null"/>.
    /// <para>-or-</para>
    /// <paramref name="statisticReader"/> is <see langword="null"/>.
    /// <para>-or-</para>
    /// <paramref name="significantTime"/> is <see langword="null"/>.
    /// </exception>
    protected SignificantCallTreeStatisticVisitor(
        ICallTreeNodeReader nodeReader,
        ICallTreeStatisticReader statisticReader,
        Range<PreciseTimeSpan> timeRange,
        ProfilerTimeSpan significantTime,
        IProgress<double> progress)
        : this(nodeReader, statisticReader, timeRange, significantTime, progress, DefaultNodeLimit)
    {
    }

    /// <summary>
    /// Initializes a new <see cref="SignificantCallTreeStatisticVisitor"/> instance with a progress callback.
    /// </summary>
    /// <param name="nodeReader">The <see cref="ICallTreeNodeReader"/> instance used for visiting call tree nodes.</param>
    /// <param name="statisticReader">An instance implementing <see cref="ICallTreeStatisticReader"/> that can enumerate call tree nodes</param>
    /// <param name="timeRange">The time range that will be used to filter the returned statistics.</param>
    /// <param name="significantTime">The significant time used to determine if a call tree node is significant enough to visit.</param>
    /// <param name="progress">The <see cref="IProgress{T}"/> callback that is used to report progress while visiting call tree nodes.</param>
    /// <param name="fullVisitNodeLimit">The node limit before the <see cref="SignificantCallTreeStatisticVisitor"/> will stop evaluating node time spans and visit all nodes regardless.</param>
    /// <exception cref="ArgumentNullException">
    /// <paramref name="nodeReader"/> is <see langword="null"/>.
    /// <para>-or-</para>
    /// <paramref name="statisticReader"/> is <see langword="null"/>.
    /// <para>-or-</para>
    /// <paramref name="significantTime"/> is <see langword="null"/>.
    /// </exception>
    /// <exception cref="ArgumentOutOfRangeException"><paramref name="fullVisitNodeLimit"/> is a negative number.</exception>
    protected SignificantCallTreeStatisticVisitor(
        ICallTreeNodeReader nodeReader,
        ICallTreeStatisticReader statisticReader,
        Range<PreciseTimeSpan> timeRange,
        ProfilerTimeSpan significantTime,
        IProgress<double> progress,
        long fullVisitNodeLimit)
        : base(nodeReader, statisticReader, timeRange)
    {
        // Zero is allowed and means full visiting only happens for an empty tree.
        if (fullVisitNodeLimit < 0) { throw Exceptions.Argument.Negative(fullVisitNodeLimit, nameof(fullVisitNodeLimit)); }

        SignificantTime = significantTime;
        Progress = progress;
        FullVisitNodeLimit = fullVisitNodeLimit;
    }

    /// <summary>
    /// Gets the node limit before the <see cref="SignificantCallTreeStatisticVisitor"/> will stop evaluating node time spans and visit all nodes regardless.
    /// </summary>
    /// <value>Defaults to 30,000. Smaller values will visit all nodes in more situations.</value>
    public long FullVisitNodeLimit { get; }

    /// <summary>
    /// Gets the significant time used to determine if a call tree node is significant enough to visit.
    /// </summary>
    /// <value>A <see cref="ProfilerTimeSpan"/> from the constructor.</value>
    public ProfilerTimeSpan SignificantTime { get; }

    /// <summary>
    /// Gets the <see cref="IProgress{T}"/> callback that is used to report progress while visiting call tree nodes.
    /// </summary>
    /// <value>An <see cref="IProgress{T}"/> instance from the constructor.</value>
    public IProgress<double> Progress { get; }

    /// <summary>
    /// Gets the significant time factor applied to a total application time.
    /// </summary>
    /// <param name="totalTime">The total application time.</param>
    /// <returns>A recommended <see cref="ProfilerTimeSpan"/> representing the minimum amount of time a call tree node should have to be considered significant.</returns>
    /// <remarks>
    /// This method returns a time that is equal to 1/10 of 1 percent of <paramref name="totalTime"/>.
    /// </remarks>
    public static ProfilerTimeSpan GetSignificantTime(ProfilerTimeSpan totalTime)
    {
        // For example 10 seconds of total time gives a significant time of 10 milliseconds.
        return totalTime * DefaultSignificantTimeFactor;
    }

    /// <summary>
    /// Begins visiting call tree nodes.
    /// </summary>
    /// <param name="cancellationToken">The cancellation token used for this operation.</param>
    /// <exception cref="OperationCanceledException">The operation was canceled.</exception>
    protected override void BeginVisit(CancellationToken cancellationToken)
    {
        base.BeginVisit(cancellationToken);

        // Counts every node, not only those in the time range, so this decides full visiting and
        // the progress fraction.
        totalNodeCount = NodeReader.GetNodeCount();
        processedNodeCount = 0;

        // Reports 0 at start, or NaN when the tree is too large for a known total.
        ReportProgress();
    }

    /// <summary>
    /// At or under the limit, every node with a nonzero statistic is visited and significance is
    /// not checked.
    /// </summary>
    private bool ProcessAllNodes => totalNodeCount <= FullVisitNodeLimit;

    private static bool IsSignificant(PreciseTimeSpan elapsedTime, PreciseTimeSpan significantTime)
    {
        // A zero significant time never marks a node as significant, so with a zero threshold
        // large trees prune below every root.
        return elapsedTime >= significantTime && significantTime > PreciseTimeSpan.Zero;
    }

    /// <summary>
    /// Visits the specified <paramref name="node"/> with its statistic span.
    /// </summary>
    /// <param name="node">The call tree node to visit.</param>
    /// <param name="statistic">The statistic span for this node and the time range specified in the constructor.</param>
    /// <param name="cancellationToken">The cancellation token used for this operation.</param>
    /// <returns>An <see cref="IEnumerable{T}"/> representing the recursion state used by <see cref="Recursion.Execute"/> or <see cref="Enumerable.Empty{T}()"/> if this call tree node is not significant.</returns>
    /// <exception cref="ArgumentNullException">
    /// <paramref name="node"/> is <see langword="null"/>.
    /// <para>-or-</para>
    /// <paramref name="statistic"/> is <see langword="null"/>.
    /// </exception>
    /// <exception cref="OperationCanceledException">The operation was canceled.</exception>
    /// <exception cref="ObjectDisposedException">The method was called after the object was disposed.</exception>
    /// <exception cref="PlatformNotSupportedException">Recursive calls are not supported on the current platform.</exception>
    protected sealed override IEnumerable<RecursiveCall> Visit(CallTreeNodeRow node, CallTreeStatisticSpan statistic, CancellationToken cancellationToken)
    {
        ArgumentNullException.ThrowIfNull(node);
        ArgumentNullException.ThrowIfNull(statistic);
        cancellationToken.ThrowIfCancellationRequested();

        // Only visit the node if all nodes are being processed or the node has a significant amount of time
        if (ProcessAllNodes ||
            IsSignificant(statistic.ElapsedTime.CpuTime, SignificantTime.CpuTime) ||
            IsSignificant(statistic.ElapsedTime.BlockingTime, SignificantTime.BlockingTime) ||
            IsSignificant(statistic.ElapsedTime.TotalTime, SignificantTime.TotalTime))
        {
            // A skipped node yields nothing, so none of its children are visited or counted.
            foreach (RecursiveCall state in VisitSignificant(node, statistic, cancellationToken))
            {
                yield return state;
            }
        }

        // Report progress
        processedNodeCount++;
        // Reporting every 100 nodes keeps callback traffic low; for example 250 nodes report at
        // 100 and 200, not at 250.
        if ((processedNodeCount % 100) == 0)
        {
            ReportProgress();
        }
    }

    /// <summary>
    /// Visits the specified <paramref name="node"/> with its footprint statistic span.
    /// </summary>
    /// <param name="node">The call tree node to visit.</param>
    /// <param name="statistic">The statistic span for this node and the time range specified in the constructor.</param>
    /// <param name="cancellationToken">The cancellation token used for this operation.</param>
    /// <returns>An <see cref="IEnumerable{T}"/> representing the recursion state used by <see cref="Recursion.Execute"/>.</returns>
    /// <exception cref="ArgumentNullException">
    /// <paramref name="node"/> is <see langword="null"/>.
    /// <para>-or-</para>
    /// <paramref name="statistic"/> is <see langword="null"/>.
    /// </exception>
    /// <exception cref="OperationCanceledException">The operation was canceled.</exception>
    /// <exception cref="ObjectDisposedException">The method was called after the object was disposed.</exception>
    /// <exception cref="PlatformNotSupportedException">Recursive calls are not supported on the current platform.</exception>
    protected virtual IEnumerable<RecursiveCall> VisitSignificant(CallTreeNodeRow node, CallTreeStatisticSpan statistic, CancellationToken cancellationToken)
    {
        // Overrides must call the base to keep walking into children.
        return base.Visit(node, statistic, cancellationToken);
    }

    /// <summary>
    /// Reports progress while visiting call tree nodes.
    /// </summary>
    /// <remarks>
    /// If <see cref="Progress"/> is null, this method returns immediately.
    /// </remarks>
    private void ReportProgress()
    {
        if (Progress == null)
        {
            return;
        }

        double value;

        // Zero-statistic subtrees are never counted, so the fraction can stay below 1 at the end.
        if (ProcessAllNodes && processedNodeCount <= totalNodeCount)
        {
            // For example 300 of 1200 nodes reports 0.25; an empty tree reports 0 to avoid
            // dividing by zero.
            value = totalNodeCount == 0 ? 0 : processedNodeCount / (double)totalNodeCount;
        }
        else
        {
            // NaN tells the receiver progress is indeterminate, because pruning makes the visited
            // count unknowable.
            value = double.NaN;
        }

        Progress.Report(value);
    }
}
