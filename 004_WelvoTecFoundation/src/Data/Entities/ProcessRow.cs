namespace WelvoTec.Foundation.Data.Entities;

/// <summary>
/// SystemProcessId is the operating-system id, while Id is the row key.
/// </summary>
public class ProcessRow
{
	public long Id { get; set; }
	public int SystemProcessId { get; set; }
	public string? ExecutablePath { get; set; }
}
