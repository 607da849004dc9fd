/*
 * Searches for a document's source file by trying a list of candidate paths in order. It tries the
 * recorded document name first, then the paths produced by the path service's mappings. A file
 * whose hash matches wins at once. If no file matches, it falls back to the first file that loaded
 * at all.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using WelvoTec.UI.Modules.CodeEditor.Interfaces;

namespace WelvoTec.UI.Modules.CodeEditor.Implementations;

internal class CodeLocatorService : ICodeLocatorService
{
	private readonly ICodePathService codePathService;
	private readonly ICodeLoaderService codeLoaderService;

	public CodeLocatorService(ICodePathService codePathService, ICodeLoaderService codeLoaderService)
	{
		this.codePathService = codePathService
			?? throw new ArgumentNullException(nameof(codePathService));
		this.codeLoaderService = codeLoaderService
			?? throw new ArgumentNullException(nameof(codeLoaderService));
	}

	public async Task<CodeLoaderResult?> TryLocateCodeAsync(ISymbolDocumentIdentity documentIdentity,
		CancellationToken cancellationToken = default)
	{
		ArgumentNullException.ThrowIfNull(documentIdentity);

		// The candidates come from a lazy sequence, so each path is produced and loaded one at a
		// time.
		var candidates = GetCodePathCandidates(documentIdentity);
		CodeLoaderResult? firstResult = null;

		foreach (string candidate in candidates)
		{
			var result = await codeLoaderService.TryLoadCodeFileAsync(
				documentIdentity, candidate, cancellationToken);

			if (result is not null)
			{
				// A verified match stops the search immediately, and later candidates are never
				// loaded.
				if (result.MatchStatus == CodeMatchStatus.Match)
					return result;

				// This keeps only the first loadable file that did not match. For example, if the
				// candidates are A (mismatch), B (unverifiable) and C (missing), the result is A.
				firstResult ??= result;
			}
		}

		// This is null when no candidate could be loaded.
		return firstResult;
	}

	private IEnumerable<string> GetCodePathCandidates(ISymbolDocumentIdentity documentIdentity)
	{
		// A document without a name has nothing to probe, so the search yields no result.
		if (string.IsNullOrEmpty(documentIdentity.Name))
			return Enumerable.Empty<string>();

		// The original name is tried before any mapped path. Distinct uses default string
		// equality, so paths that differ only in letter case are both kept.
		return codePathService.GetPathCandidates(documentIdentity.Name)
			.Prepend(documentIdentity.Name)
			.Distinct();
	}
}
