// Stand-in for IIS's Microsoft.Web (not served): it finds no IIS Express here.
namespace Microsoft.Web.RuntimeStatus;

/// <summary>
/// Lists the running IIS Express worker processes; none run here.
/// </summary>
public sealed class RuntimeStatusClient : IDisposable
{
    public IEnumerable<WorkerProcess> GetAllWorkerProcesses() => [];

    public void Dispose()
    {
    }
}
