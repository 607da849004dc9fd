// Stand-in for IIS's Microsoft.Web (not served): it finds no IIS Express here.
namespace Microsoft.Web.VersionManager;

/// <summary>
/// Lists the installed IIS and IIS Express versions; no version is installed here.
/// </summary>
public sealed class IisVersionManager : IDisposable
{
    public IEnumerable<IisVersion> GetAllVersionObjects() => [];

    public void Dispose()
    {
    }
}
