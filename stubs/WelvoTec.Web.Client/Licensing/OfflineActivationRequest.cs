// Stand-in for the maker's offline activation request (written to a file for the licence server).
namespace WelvoTec.Web.Client.Licensing;

public class OfflineActivationRequest
{
    public string? ActivationId { get; set; }

    public string? LicenseKey { get; set; }

    public string? MachineFingerprint { get; set; }

    public string? UserFingerprint { get; set; }

    public string? MachineName { get; set; }

    public string? UserName { get; set; }

    public string? UserId { get; set; }
}
