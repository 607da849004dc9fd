namespace WelvoTec.Foundation.Data.Entities;

/// <summary>
/// Row of one loaded module; FileBlobId and SymbolStoreId are null when the module file or its
/// symbols were not stored.
/// </summary>
public class ModuleRow
{
	public long Id { get; set; }
	public string? FileName { get; set; }
	public Guid? ModuleVersionId { get; set; }
	public string? Name { get; set; }
	public int? PortableExecutableKinds { get; set; }
	public int? ImageFileMachine { get; set; }
	public string? BuiltForRuntimeVersion { get; set; }
	public long? SymbolStoreId { get; set; }
	public long? AssemblyDefinitionMetadataId { get; set; }
	public long? FileBlobId { get; set; }
}
