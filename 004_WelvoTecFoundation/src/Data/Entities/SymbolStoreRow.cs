/*
 * Holds a row's values as settable properties. FileName and FileBlobId may be null.
 */
using WelvoTec.Foundation.Symbols;

namespace WelvoTec.Foundation.Data.Entities;

public class SymbolStoreRow
{
	public long Id { get; set; }
	public SymbolFormat Format { get; set; }
	public string? FileName { get; set; }
	public long? FileBlobId { get; set; }
}
