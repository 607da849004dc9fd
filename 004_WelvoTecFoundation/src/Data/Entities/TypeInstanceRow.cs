/*
 * Holds a row with an Id and a TypeDefinitionMetadataId, both settable.
 */
namespace WelvoTec.Foundation.Data.Entities;

public class TypeInstanceRow
{
	public long Id { get; set; }
	public long TypeDefinitionMetadataId { get; set; }
}
