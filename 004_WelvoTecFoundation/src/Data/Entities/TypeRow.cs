/*
 * Holds a row's values as settable properties. Only BaseTypeId may be null.
 */
namespace WelvoTec.Foundation.Data.Entities;

public class TypeRow
{
	public long Id { get; set; }
	public long? BaseTypeId { get; set; }
	public long TypeDefinitionMetadataId { get; set; }
}
