// Stand-in for the maker's licence activation method.
namespace WelvoTec.Web.Client.Licensing;

public enum LicenseActivationMethod
{
    Online,
    Offline
}
