// Stand-in for ActiproSoftware's licence manager: the stand-in controls check no licence, so
// registering one only checks its arguments.
namespace ActiproSoftware.Products;

public static class ActiproLicenseManager
{
    public static void RegisterLicense(string licensee, string licenseKey)
    {
        ArgumentNullException.ThrowIfNull(licensee);
        ArgumentNullException.ThrowIfNull(licenseKey);
    }
}
