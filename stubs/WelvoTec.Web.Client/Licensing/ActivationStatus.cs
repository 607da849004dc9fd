// Stand-in for the maker's activation status.
namespace WelvoTec.Web.Client.Licensing;

public enum ActivationStatus
{
    Activated,
    Deactivated,
    Expired
}
