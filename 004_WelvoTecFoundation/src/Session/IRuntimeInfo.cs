/*
 * Describes a target runtime: its process id, executable path and arguments, and highest profiler
 * info version. It also gives the CLR instance, runtime kind, numeric version parts with an
 * optional version string, and environment variables.
 */
using System.Collections.Generic;

namespace WelvoTec.Foundation.Session;

public interface IRuntimeInfo
{
    int SystemProcessId { get; }

    string? ExecutablePath { get; }

    IReadOnlyList<string> CommandLineArguments { get; }

    int MaxProfilerInfoVersion { get; }

    int ClrInstanceId { get; }

    RuntimeType RuntimeType { get; }

    int MajorVersion { get; }

    int MinorVersion { get; }

    int BuildNumber { get; }

    int QfeVersion { get; }

    string? Version { get; }

    IReadOnlyDictionary<string, string> EnvironmentVariables { get; }
}
