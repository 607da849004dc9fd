// Stand-in for the maker's licence types.
namespace WelvoTec.Web.Client.Licensing;

public enum LicenseType
{
    Trial,
    Free,
    Commercial
}
