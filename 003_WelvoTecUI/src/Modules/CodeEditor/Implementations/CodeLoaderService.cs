/*
 * Reads a source file from disk and checks it against a symbol document identity, returning its
 * text and match status together. The file is opened once: the reader consumes the stream for the
 * text, then the same stream is rewound and passed to the match service for hashing. A missing
 * file or any load error except cancellation yields null rather than an exception. Cancellation is
 * rethrown so that callers can stop the search.
 */
using System;
using System.IO;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.Extensions.Logging;
using WelvoTec.UI.Modules.CodeEditor.Interfaces;

namespace WelvoTec.UI.Modules.CodeEditor.Implementations;

internal class CodeLoaderService : ICodeLoaderService
{
	private readonly ICodeMatchService codeMatchService;
	private readonly ILogger<CodeLoaderService> logger;

	public CodeLoaderService(ICodeMatchService codeMatchService, ILogger<CodeLoaderService> logger)
	{
		this.codeMatchService = codeMatchService
			?? throw new ArgumentNullException(nameof(codeMatchService));
		this.logger = logger
			?? throw new ArgumentNullException(nameof(logger));
	}

	public async Task<CodeLoaderResult?> TryLoadCodeFileAsync(ISymbolDocumentIdentity documentIdentity,
		string filePath, CancellationToken cancellationToken = default)
	{
		ArgumentNullException.ThrowIfNull(documentIdentity);
		ArgumentNullException.ThrowIfNull(filePath);

		// A missing file is an expected case when probing candidate paths, so it returns null
		// without logging.
		if (!File.Exists(filePath))
			return null;

		try
		{
			using var stream = File.OpenRead(filePath);
			using StreamReader reader = new(stream, detectEncodingFromByteOrderMarks: true);

			// Reading the text consumes the stream to its end.
			string fileContent = await reader.ReadToEndAsync();

			// The hash has to be computed from the first byte. Without this rewind the hasher
			// would see only the empty rest of the stream and report a mismatch.
			stream.Position = 0;
			var result = await codeMatchService.MatchAsync(documentIdentity, stream, cancellationToken);

			return new CodeLoaderResult(filePath, fileContent, result);
		}
		catch (Exception e) when (e is not OperationCanceledException)
		{
			this.logger.LogWarning(e, "Failed to load code file '{Path}'.", filePath);

			return null;
		}
	}
}
