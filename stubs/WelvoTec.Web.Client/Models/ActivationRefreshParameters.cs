// Stand-in for the maker's web API model: the parameters of an activation token refresh.
namespace WelvoTec.Web.Client.Models;

public class ActivationRefreshParameters
{
    public string? MachineName { get; set; }

    public string? UserName { get; set; }
}
