// Stand-in for the maker's web API model: a request to activate a licence key on this machine and user.
namespace WelvoTec.Web.Client.Models;

public class ActivationRequest
{
    public string? LicenseKey { get; set; }

    public string? MachineFingerprint { get; set; }

    public string? UserFingerprint { get; set; }

    public string? MachineName { get; set; }

    public string? UserName { get; set; }
}
