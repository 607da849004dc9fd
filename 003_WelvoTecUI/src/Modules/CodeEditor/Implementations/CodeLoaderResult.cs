/*
 * Immutable result of loading a source file: the path it was read from, its full text, and whether
 * its hash matched the expected document hash.
 */
using WelvoTec.UI.Modules.CodeEditor.Interfaces;

namespace WelvoTec.UI.Modules.CodeEditor.Implementations;

internal record CodeLoaderResult
	(string FileName, string FileContent, CodeMatchStatus MatchStatus);
