namespace WelvoTec.Foundation.Data.Entities;

/// <summary>
/// Row of one exception description; TypeInstanceId is null when the exception type is unknown.
/// </summary>
public class ExceptionDescriptionRow
{
	public long Id { get; set; }
	public long? TypeInstanceId { get; set; }
	public string? Message { get; set; }
}
