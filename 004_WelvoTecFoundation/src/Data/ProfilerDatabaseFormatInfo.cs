/*
 * Describes earlier file format versions and the range of product versions that wrote them;
 * OldFormats currently lists only version 1. Both version strings must be non-empty, while the
 * format number is not checked.
 */
namespace WelvoTec.Foundation.Data;

public class ProfilerDatabaseFormatInfo
{
    public ProfilerDatabaseFormatInfo(
        int formatVersion,
        string firstCompatibleProductVersion,
        string lastCompatibleProductVersion)
    {
        ArgumentException.ThrowIfNullOrEmpty(firstCompatibleProductVersion);
        ArgumentException.ThrowIfNullOrEmpty(lastCompatibleProductVersion);

        FormatVersion = formatVersion;
        FirstCompatibleProductVersion = firstCompatibleProductVersion;
        LastCompatibleProductVersion = lastCompatibleProductVersion;
    }

    public int FormatVersion { get; }
    public string FirstCompatibleProductVersion { get; }
    public string LastCompatibleProductVersion { get; }

    public static IReadOnlyList<ProfilerDatabaseFormatInfo> OldFormats { get; } = new[]
    {
        new ProfilerDatabaseFormatInfo(1, "5.0.0", "5.3.1")
    };
}
