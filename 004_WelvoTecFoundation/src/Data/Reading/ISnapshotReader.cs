/*
 * Returns the highest snapshot id as a nullable long.
 */
namespace WelvoTec.Foundation.Data.Reading;

public interface ISnapshotReader : IProfilingReader
{
    long? GetMaxSnapshotId();
}
