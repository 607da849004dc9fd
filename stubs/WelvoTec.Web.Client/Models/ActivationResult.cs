// Stand-in for the maker's web API model: the result of an activation or refresh (an encoded token).
namespace WelvoTec.Web.Client.Models;

public class ActivationResult
{
    public string? ActivationToken { get; set; }
}
