/*
 * Builds code document sources for three cases: text embedded in symbols, text read from a file
 * with a match check, and a file that was not found. Each case builds a short display name from
 * the file name alone and a description from the full path. When an info string is given, it is
 * added through a format string. A null file name falls back to the unnamed-document text.
 */
using Microsoft.Extensions.Logging;
using WelvoTec.UI.Modules.CodeEditor.Interfaces;

namespace WelvoTec.UI.Modules.CodeEditor.Implementations;

internal class SymbolCodeSourceService(ILogger<SymbolCodeSourceService> logger) : ISymbolCodeSourceService
{
	private readonly ILogger<SymbolCodeSourceService> logger = logger ?? throw new ArgumentNullException(nameof(logger));

	public ISymbolCodeSource CreateEmbeddedSource(string? originalFileName, string text)
	{
		ArgumentNullException.ThrowIfNull(text, nameof(text));

		// An embedded source has no file name of its own, and its status is None.
		return new SymbolCodeSource(FormatName(originalFileName), FormatDescription(originalFileName, Strings.EmbeddedCodeDescription),
			CodeDocumentStatus.None, null, text);
	}

	public ISymbolCodeSource CreateFileSource(string fileName, string text, CodeMatchStatus matchStatus)
	{
		ArgumentNullException.ThrowIfNull(fileName, nameof(fileName));
		ArgumentNullException.ThrowIfNull(text, nameof(text));

		// Only Match leaves the document unmarked; any other match status adds the mismatch
		// note to name and description and sets Warning status.
		return new SymbolCodeSource(FormatName(fileName, matchStatus == CodeMatchStatus.Match ? null : Strings.CodeMismatchShort!),
			FormatDescription(fileName, matchStatus == CodeMatchStatus.Match ? null : Strings.CodeMismatchLong),
			matchStatus == CodeMatchStatus.Match ? CodeDocumentStatus.None : CodeDocumentStatus.Warning, fileName, text);
	}

	public ISymbolCodeSource CreateNotFoundSource(string? originalFileName)
	{
		string error = Strings.CodeFileNotFoundLong;

		// The path is added to the error message only when it is known.
		if (originalFileName != null)
			error = string.Format(Strings.CodeFileErrorWithPathFormat, error, originalFileName);

		// Both the name and the description carry the not-found note, and the single formatted
		// error becomes the source's only entry in Errors.
		return new SymbolCodeSource(FormatName(originalFileName, Strings.CodeFileNotFoundShort), FormatDescription(originalFileName, Strings.CodeFileNotFoundLong),
			CodeDocumentStatus.Warning, null, null, error);
	}

	private string FormatName(string? fileName, string? info = null)
	{
		string fileShortName = GetShortFileName(fileName);

		// When info is given, the name is formatted with it; for example, a mismatched file gets
		// the short mismatch note beside its short name.
		return info != null ?
			string.Format(Strings.CodeDocumentNameWithInfoFormat, fileShortName, info) :
			fileShortName;
	}

	private string FormatDescription(string? fileName, string? info = null)
	{
		string name = fileName ?? Strings.UnnamedDocument;

		return info != null ?
			string.Format(Strings.CodeDocumentDescriptionWithInfoFormat, name, info) :
			name;
	}

	private string GetShortFileName(string? fileName)
	{
		if (fileName == null)
			return Strings.UnnamedDocument;

		try
		{
			// Takes the part after the last directory separator, so "C:\src\a.cs" becomes "a.cs".
			return Path.GetFileName(fileName) ?? fileName;
		}
		catch (Exception ex)
		{
			// If the path cannot be parsed, the method logs a warning and uses the whole string as
			// the name, so building a source does not fail.
			logger.LogWarning(ex, "Failed to get symbol code document filename from path '{Path}'.", fileName);

			return fileName;
		}
	}
}
