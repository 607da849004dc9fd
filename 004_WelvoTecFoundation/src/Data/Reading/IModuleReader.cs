/*
 * Opens the stored stream for a module by id, or returns null.
 */
using System.IO;

namespace WelvoTec.Foundation.Data.Reading;

public interface IModuleReader : IProfilingReader
{
    Stream? TryOpenModuleStream(long moduleId);
}
