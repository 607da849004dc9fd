/*
 * Decides whether a stream's contents match the hash recorded in a symbol document identity. It
 * returns Unverifiable when there is no hash to compare against or no hasher for the named
 * algorithm. Otherwise it returns Match or Mismatch after a byte-by-byte comparison.
 */
using System;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Threading;
using System.Threading.Tasks;
using WelvoTec.Foundation.Symbols;
using WelvoTec.UI.Modules.CodeEditor.Interfaces;

namespace WelvoTec.UI.Modules.CodeEditor.Implementations;

internal class CodeMatchService : ICodeMatchService
{
	public async Task<CodeMatchStatus> MatchAsync(ISymbolDocumentIdentity documentIdentity,
		Stream documentStream, CancellationToken cancellationToken = default)
	{
		ArgumentNullException.ThrowIfNull(documentIdentity);
		ArgumentNullException.ThrowIfNull(documentStream);

		// Without a stored hash, nothing can be compared.
		if (documentIdentity.Hash is null)
			return CodeMatchStatus.Unverifiable;

		using var hasher = SymbolHashAlgorithms.CreateHasher(documentIdentity.HashAlgorithm);

		// An algorithm that SymbolHashAlgorithms cannot provide also leaves the file unverifiable.
		if (hasher is null)
			return CodeMatchStatus.Unverifiable;

		// Hashing starts at the stream's current position, so the caller must supply the stream
		// positioned at its start.
		var actualHash = await hasher.ComputeHashAsync(documentStream, cancellationToken);
		bool equals = actualHash.SequenceEqual(documentIdentity.Hash);

		return equals ? CodeMatchStatus.Match : CodeMatchStatus.Mismatch;
	}
}
