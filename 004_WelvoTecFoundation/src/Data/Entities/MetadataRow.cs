namespace WelvoTec.Foundation.Data.Entities;

/// <summary>
/// Row of one metadata item of a module; Data holds the serialized MetadataMessage.
/// </summary>
public class MetadataRow
{
	public long Id { get; set; }
	public long ModuleId { get; set; }
	public int Token { get; set; }
	public byte[] Data { get; set; } = [];
}
