/*
 * Holds a code document's display name, description and status, plus an optional file name,
 * optional text and a list of error messages. Name, description and the error sequence must not be
 * null.
 */
using WelvoTec.Shared;
using WelvoTec.UI.Modules.CodeEditor.Interfaces;

namespace WelvoTec.UI.Modules.CodeEditor.Implementations;

internal class SymbolCodeSource : ISymbolCodeSource
{
	/// <summary>
	/// With no trailing arguments, errors is an empty array, so Errors ends up empty.
	/// </summary>
	public SymbolCodeSource(string name, string description, CodeDocumentStatus status, string? fileName, string? text, params string[] errors)
		: this(name, description, status, fileName, text, errors.AsEnumerable())
	{
	}

	public SymbolCodeSource(string name, string description, CodeDocumentStatus status,
		string? fileName, string? text, IEnumerable<string> errors)
	{
		ArgumentNullException.ThrowIfNull(errors, nameof(errors));

		Name = name ?? throw new ArgumentNullException(nameof(name));
		Description = description ?? throw new ArgumentNullException(nameof(description));
		Status = status;
		// FileName and Text may be null, for example for a source whose file could not be found.
		FileName = fileName;
		Text = text;
		Errors = errors.ToReadOnlyCollection();
	}

	public string Name { get; }

	public string Description { get; }

	public CodeDocumentStatus Status { get; }

	public string? FileName { get; }

	public string? Text { get; }

	public IReadOnlyList<string> Errors { get; }
}
