/*
 * Thrown when a file is not a profiler database or its headers do not match; FormatVersion is set
 * only by the constructor that takes a version and is null otherwise.
 */
namespace WelvoTec.Foundation.Data;

[Serializable]
public class ProfilerDatabaseFormatException : Exception
{
    public ProfilerDatabaseFormatException()
    {
    }

    public ProfilerDatabaseFormatException(string message)
        : base(message)
    {
    }

    public ProfilerDatabaseFormatException(string message, int formatVersion)
        : base(message)
    {
        FormatVersion = formatVersion;
    }

    public ProfilerDatabaseFormatException(string message, Exception innerException)
        : base(message, innerException)
    {
    }

    public int? FormatVersion { get; }
}
