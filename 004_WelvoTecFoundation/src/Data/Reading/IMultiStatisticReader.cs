/*
 * Bundles the snapshot, call-tree, exception and IL statistic readers behind one statistic reader.
 */
namespace WelvoTec.Foundation.Data.Reading;

public interface IMultiStatisticReader : IStatisticReader, IProfilingReader
{
    ISnapshotStatisticReader SnapshotStatistics { get; }

    ICallTreeStatisticReader CallTreeStatistics { get; }

    ICallTreeExceptionStatisticReader CallTreeExceptionStatistics { get; }

    IILStatisticReader ILStatistics { get; }
}
