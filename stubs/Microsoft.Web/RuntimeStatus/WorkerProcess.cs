// Stand-in for IIS's Microsoft.Web (not served): it finds no IIS Express here.
namespace Microsoft.Web.RuntimeStatus;

public sealed class WorkerProcess : IDisposable
{
    public WorkerProcess(int processId, string applicationHostPath, IReadOnlyList<string> registeredSites)
    {
        ProcessId = processId;
        ApplicationHostPath = applicationHostPath;
        RegisteredSites = registeredSites;
    }

    public int ProcessId { get; }

    public string ApplicationHostPath { get; }

    public IReadOnlyList<string> RegisteredSites { get; }

    public void Dispose()
    {
    }
}
