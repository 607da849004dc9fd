/*
 * Base of all readers: each exposes the database connection it reads through.
 */
namespace WelvoTec.Foundation.Data.Reading;

public interface IProfilingReader
{
    IProfilerDatabaseConnection Connection { get; }
}
