// Stand-in for the maker's licence type display names.
namespace WelvoTec.Web.Client.Licensing;

public static class LicenseTypeExtensions
{
    public static string ToLicenseName(this LicenseType licenseType) => licenseType switch
    {
        LicenseType.Trial => "Trial licence",
        LicenseType.Free => "Free licence",
        LicenseType.Commercial => "Commercial licence",
        _ => licenseType.ToString()
    };
}
