using System.Collections.ObjectModel;
using WelvoTec.Interop;
using WelvoTec.Shared;

namespace WelvoTec.Foundation.Session;

/// <summary>
/// Contains information about a profilee runtime.
/// </summary>
public class RuntimeInfo : IRuntimeInfo
{
    /// <summary>
    /// Initializes a new instance with the specified settings.
    /// </summary>
    /// <param name="systemProcessId">The system identifier of the profilee process.</param>
    /// <param name="executablePath">The full path to the main module of the profilee process.</param>
    /// <param name="commandLineArguments">Command-line arguments used to start the profilee process.</param>
    /// <param name="maxProfilerInfoVersion">The maximum <see cref="ICorProfilerInfo" /> interface version supported by the runtime.</param>
    /// <param name="clrInstanceId">The CLR instance identifier of the runtime.</param>
    /// <param name="runtimePlatform">The <see cref="RuntimePlatform" /> value.</param>
    /// <param name="runtimeType">The <see cref="RuntimeType" /> value.</param>
    /// <param name="majorVersion">The major version number.</param>
    /// <param name="minorVersion">The minor version number.</param>
    /// <param name="buildNumber">The build number.</param>
    /// <param name="qfeVersion">The QFE version number.</param>
    /// <param name="version">The full version number.</param>
    /// <param name="environmentVariables">Environment variables pertaining to the profilee process.</param>
    public RuntimeInfo(
        int systemProcessId,
        string? executablePath,
        IEnumerable<string> commandLineArguments,
        int maxProfilerInfoVersion,
        int clrInstanceId,
        RuntimePlatform runtimePlatform,
        RuntimeType runtimeType,
        int majorVersion,
        int minorVersion,
        int buildNumber,
        int qfeVersion,
        string version,
        IEnumerable<KeyValuePair<string, string>> environmentVariables)
    {
        // executablePath and version are typed as nullable or may be null, but both are still
        // required; each check throws ArgumentNullException naming the parameter.
        ArgumentNullException.ThrowIfNull(commandLineArguments);
        ArgumentNullException.ThrowIfNull(environmentVariables);

        SystemProcessId = systemProcessId;
        ExecutablePath = executablePath ?? throw new ArgumentNullException(nameof(executablePath));
        // The arguments are copied into a read-only collection, so later changes to the source
        // sequence do not show through.
        CommandLineArguments = commandLineArguments.ToReadOnlyCollection();
        MaxProfilerInfoVersion = maxProfilerInfoVersion;
        ClrInstanceId = clrInstanceId;
        RuntimePlatform = runtimePlatform;
        RuntimeType = runtimeType;
        MajorVersion = majorVersion;
        MinorVersion = minorVersion;
        BuildNumber = buildNumber;
        QfeVersion = qfeVersion;
        Version = version ?? throw new ArgumentNullException(nameof(version));
        // Keys compare case-insensitively. Two keys that differ only by case make ToDictionary
        // throw ArgumentException.
        EnvironmentVariables = new ReadOnlyDictionary<string, string>(environmentVariables.ToDictionary(i => i.Key, i => i.Value, StringComparer.OrdinalIgnoreCase));
    }

    /// <summary>
    /// Gets the system identifier of the profilee process.
    /// </summary>
    public int SystemProcessId { get; }

    /// <summary>
    /// Gets the full path to the main module of the profilee process.
    /// </summary>
    public string ExecutablePath { get; }

    /// <summary>
    /// Gets the command-line arguments used to start the profilee process.
    /// </summary>
    public IReadOnlyList<string> CommandLineArguments { get; }

    /// <summary>
    /// Gets the maximum <see cref="ICorProfilerInfo" /> interface version supported by the runtime.
    /// </summary>
    public int MaxProfilerInfoVersion { get; }

    /// <summary>
    /// Gets the CLR instance identifier of the runtime.
    /// </summary>
    public int ClrInstanceId { get; }

    /// <summary>
    /// Gets the <see cref="RuntimePlatform" /> value.
    /// </summary>
    public RuntimePlatform RuntimePlatform { get; }

    /// <summary>
    /// Gets the <see cref="RuntimeType" /> value.
    /// </summary>
    public RuntimeType RuntimeType { get; }

    /// <summary>
    /// Gets the major version number.
    /// </summary>
    public int MajorVersion { get; }

    /// <summary>
    /// Gets the minor version number.
    /// </summary>
    public int MinorVersion { get; }

    /// <summary>
    /// Gets the build number.
    /// </summary>
    public int BuildNumber { get; }

    /// <summary>
    /// Gets the QFE version number.
    /// </summary>
    public int QfeVersion { get; }

    /// <summary>
    /// Gets the full version number.
    /// </summary>
    public string Version { get; }

    /// <summary>
    /// Gets the environment variables pertaining to the profilee process.
    /// </summary>
    /// <value>
    /// This property is empty for older versions of the CLR (before 4.0 + KB 2473050) for which the metadata is missing.
    /// </value>
    public IReadOnlyDictionary<string, string> EnvironmentVariables { get; }
}
