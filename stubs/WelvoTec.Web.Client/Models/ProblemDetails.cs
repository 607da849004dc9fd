// Stand-in for the maker's web API error model (RFC 7807 problem details), thrown as an API exception.
using Microsoft.Kiota.Abstractions;

namespace WelvoTec.Web.Client.Models;

public class ProblemDetails : ApiException
{
    public string? Title { get; set; }

    public int? Status { get; set; }

    public string? Detail { get; set; }

    public override string Message => Detail ?? Title ?? base.Message;
}
