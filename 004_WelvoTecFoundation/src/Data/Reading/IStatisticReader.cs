/*
 * Statistic readers name their thread filter table and expose an optional highest snapshot id.
 */
namespace WelvoTec.Foundation.Data.Reading;

public interface IStatisticReader : IProfilingReader
{
    string ThreadFilterTableName { get; }

    long? MaxSnapshotId { get; }
}
