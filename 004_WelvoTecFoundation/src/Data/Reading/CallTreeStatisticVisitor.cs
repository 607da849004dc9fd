using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using WelvoTec.Foundation.Common;
using WelvoTec.Foundation.Data.Entities;
using WelvoTec.Shared;

namespace WelvoTec.Foundation.Data.Reading;

/// <summary>
/// An abstract implementation of a <see cref="ICallTreeVisitor"/> that also uses an <see cref="ICallTreeStatisticReader"/> instance.
/// </summary>
public abstract class CallTreeStatisticVisitor : CallTreeVisitor
{
    /// <summary>
    /// Initializes a new <see cref="CallTreeStatisticVisitor"/> instance.
    /// </summary>
    /// <param name="nodeReader">The <see cref="ICallTreeNodeReader"/> instance used for visiting call tree nodes.</param>
    /// <param name="statisticReader">An instance implementing <see cref="ICallTreeStatisticReader"/> that can enumerate call tree nodes</param>
    /// <param name="timeRange">The time range that will be used to filter the returned statistics.</param>
    /// <exception cref="ArgumentNullException">
    /// <paramref name="nodeReader"/> is <see langword="null"/>.
    /// <para>-or-</para>
    /// <paramref name="statisticReader"/> is <see langword="null"/>.
    /// </exception>
    protected CallTreeStatisticVisitor(ICallTreeNodeReader nodeReader, ICallTreeStatisticReader statisticReader, Range<PreciseTimeSpan> timeRange)
        : base(nodeReader)
    {
        // The time range is a value type and needs no null check; it is passed unchanged to every
        // statistic lookup.
        StatisticReader = statisticReader ?? throw new ArgumentNullException(nameof(statisticReader));
        TimeRange = timeRange;
    }

    /// <summary>
    /// Gets the <see cref="ICallTreeStatisticReader"/> instance that can enumerate call tree nodes.
    /// </summary>
    /// <value>An <see cref="ICallTreeStatisticReader"/> instance from the constructor.</value>
    public ICallTreeStatisticReader StatisticReader { get; }

    /// <summary>
    /// Gets the time range that will be used to filter the returned statistics.
    /// </summary>
    /// <value>A <see cref="Shared.Range{T}"/> with a <see cref="Range{T}.Begin"/> and <see cref="Range{T}.End"/> of <see cref="PreciseTimeSpan"/> from the constructor.</value>
    public Range<PreciseTimeSpan> TimeRange { get; }

    /// <summary>
    /// Visits the specified <paramref name="node"/>.
    /// </summary>
    /// <param name="node">The call tree node to visit.</param>
    /// <param name="cancellationToken">The cancellation token used for this operation.</param>
    /// <returns>An <see cref="IEnumerable{T}"/> representing the recursion state used by <see cref="Recursion.Execute"/>.</returns>
    /// <exception cref="ArgumentNullException"><paramref name="node"/> is <see langword="null"/>.</exception>
    /// <exception cref="OperationCanceledException">The operation was canceled.</exception>
    /// <exception cref="ObjectDisposedException">The method was called after the object was disposed.</exception>
    /// <exception cref="PlatformNotSupportedException">Recursive calls are not supported on the current platform.</exception>
    protected sealed override IEnumerable<RecursiveCall> Visit(CallTreeNodeRow node, CancellationToken cancellationToken)
    {
        ArgumentNullException.ThrowIfNull(node);
        cancellationToken.ThrowIfCancellationRequested();

        // Each node costs one statistic lookup for the configured time range before any of its
        // children are read.
        CallTreeStatisticSpan statistic = StatisticReader.GetNodeStatistic(node.Id, TimeRange);

        // A node with a zero statistic in the range is pruned with its whole subtree, so nothing
        // below it is visited or counted.
        return statistic != CallTreeStatisticSpan.Zero
            ? Visit(node, statistic, cancellationToken)
            : Enumerable.Empty<RecursiveCall>();
    }

    /// <summary>
    /// Visits the specified <paramref name="node"/> with its statistic span.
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
    protected virtual IEnumerable<RecursiveCall> Visit(CallTreeNodeRow node, CallTreeStatisticSpan statistic, CancellationToken cancellationToken)
    {
        // Derived types that override this must call the base to keep descending into children;
        // returning nothing stops the walk at this node.
        return base.Visit(node, cancellationToken);
    }
}
