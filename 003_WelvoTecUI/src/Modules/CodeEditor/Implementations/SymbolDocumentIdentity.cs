/*
 * A value identity for a symbol document, copied from an ISymbolDocument: name, language, hash
 * algorithm and optional hash bytes. Equality compares the hash by content, and a missing hash
 * equals only another missing hash. GetHashCode adds each hash byte, so identities with equal
 * contents hash alike.
 */
using System.Collections.Immutable;
using System.Linq;
using WelvoTec.Foundation.Symbols;
using WelvoTec.UI.Modules.CodeEditor.Interfaces;

namespace WelvoTec.UI.Modules.CodeEditor.Implementations;

internal partial class SymbolDocumentIdentity : ISymbolDocumentIdentity, IEquatable<ISymbolDocumentIdentity>
{
	public SymbolDocumentIdentity(ISymbolDocument symbolDocument)
	{
		ArgumentNullException.ThrowIfNull(symbolDocument, nameof(symbolDocument));

		Name = symbolDocument.Name;
		Language = symbolDocument.Language;
		HashAlgorithm = symbolDocument.HashAlgorithm;
		Hash = symbolDocument.Hash;
	}

	public string Name { get; }

	public Guid Language { get; }

	public Guid HashAlgorithm { get; }

	public ImmutableArray<byte>? Hash { get; }

	public override bool Equals(object? obj)
	{
		return obj is ISymbolDocumentIdentity other &&
			Equals(other);
	}

	public bool Equals(ISymbolDocumentIdentity? other)
	{
		// Accepts any ISymbolDocumentIdentity implementation, not only this class.
		return other is not null &&
			Name == other.Name &&
			Language == other.Language &&
			HashAlgorithm == other.HashAlgorithm &&
			(Hash.HasValue ? other.Hash.HasValue && Hash.Value.SequenceEqual(other.Hash.Value) : !other.Hash.HasValue);
	}

	public override int GetHashCode()
	{
		var hc = new HashCode();
		hc.Add(Name);
		hc.Add(Language);
		hc.Add(HashAlgorithm);

		// The bytes are added one by one because an ImmutableArray compares by its underlying
		// array reference, which would give equal contents different hash codes.
		if (Hash.HasValue)
			foreach (byte b in Hash.Value)
				hc.Add(b);
		else
			hc.Add(Hash);

		return hc.ToHashCode();
	}

	public override string ToString()
	{
		// The hash is printed as uppercase hex with the dashes removed, so the bytes 0x0A, 0xFF
		// become "0AFF".
		return $"{nameof(SymbolDocumentIdentity)} {{ Name = {Name ?? "null"}, Language = {Language}, HashAlgorithm = {HashAlgorithm}, Hash = {(Hash != null ? BitConverter.ToString(Hash.Value.ToArray()).Replace("-", "") : "null")} }}";
	}
}
