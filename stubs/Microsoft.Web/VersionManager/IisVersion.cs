// Stand-in for IIS's Microsoft.Web (not served): it finds no IIS Express here.
namespace Microsoft.Web.VersionManager;

public abstract class IisVersion
{
}
