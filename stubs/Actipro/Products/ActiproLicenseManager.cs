// Stand-in for ActiproSoftware's licence manager: registering a licence only records the licensee;
// the stand-in controls check no licence.
namespace ActiproSoftware.Products;

public static class ActiproLicenseManager
{
    public static string? Licensee { get; private set; }

    public static void RegisterLicense(string licensee, string licenseKey)
    {
        ArgumentNullException.ThrowIfNull(licensee);
        ArgumentNullException.ThrowIfNull(licenseKey);
        Licensee = licensee;
    }
}
