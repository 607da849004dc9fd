/*
 * Turns user-confirmed path relocations into candidate locations for a recorded source path. Each
 * stored mapping is reduced to a prefix rewrite: the trailing path segments both paths share are
 * dropped, which leaves the old root and the new root. A recorded path that starts with an old
 * root yields a candidate with that root replaced by the new one. Mappings are added through
 * AddPathMapping and read from the editor settings on each lookup.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Linq;
using WelvoTec.UI.Core.Helpers;
using WelvoTec.UI.Modules.CodeEditor.Interfaces;

namespace WelvoTec.UI.Modules.CodeEditor.Implementations;

internal class CodePathService : ICodePathService
{
	private readonly char directorySeparatorChar;
	private readonly char altDirectorySeparatorChar;
	private readonly ICodeEditorSettings settings;

	/// <summary>
	/// Uses the platform's separators and case-insensitive segment comparison.
	/// </summary>
	public CodePathService(ICodeEditorSettings settings)
		: this(Path.DirectorySeparatorChar,
			   Path.AltDirectorySeparatorChar,
			   StringComparer.OrdinalIgnoreCase,
			   settings)
	{
	}

	public CodePathService(char directorySeparatorChar, char altDirectorySeparatorChar,
		IEqualityComparer<string> pathComparer, ICodeEditorSettings settings)
	{
		this.directorySeparatorChar = directorySeparatorChar;
		this.altDirectorySeparatorChar = altDirectorySeparatorChar;
		this.PathComparer = pathComparer
			?? throw new ArgumentNullException(nameof(pathComparer));
		this.settings = settings
			?? throw new ArgumentNullException(nameof(settings));
	}

	public IEqualityComparer<string> PathComparer { get; }

	public void AddPathMapping(string originalPath, string actualPath)
	{
		ArgumentNullException.ThrowIfNull(originalPath);
		ArgumentNullException.ThrowIfNull(actualPath);

		// A mapping from a path to itself would relocate nothing, so it is not stored.
		if (this.PathComparer.Equals(originalPath, actualPath))
			return;

		var mapping = new CodePathMapping(originalPath, actualPath);
		// The new mapping is passed to RecentHelper.AddRecent with a limit argument of 100.
		RecentHelper.AddRecent(settings.CodePathMappings, mapping, 100);
	}

	/// <summary>
	/// This is an iterator, so the mappings are snapshotted and the candidates produced only once
	/// the caller enumerates. Each mapping yields at most one candidate, in stored order.
	/// </summary>
	public IEnumerable<string> GetPathCandidates(string originalPath)
	{
		ArgumentNullException.ThrowIfNull(originalPath);

		var mappings = this.settings.CodePathMappings.ToList();

		var originalPathSegments = SplitPath(originalPath);

		foreach (var mapping in mappings)
		{
			var relocation = GetRelocation(mapping);

			if (TryGetPathCandidate(originalPathSegments, relocation, out var candidatePath))
				yield return candidatePath;
		}
	}

	/// <summary>
	/// Reduces a mapping to its differing prefixes. For example, C:\build\src\App\Foo.cs mapped to
	/// D:\work\App\Foo.cs shares the suffix App\Foo.cs of two segments. That leaves From [C:,
	/// build, src] and To [D:, work].
	/// </summary>
	private Relocation GetRelocation(CodePathMapping mapping)
	{
		var originalPathSegments = SplitPath(mapping.OriginalPath!);
		var actualPathSegments = SplitPath(mapping.ActualPath!);

		// The comparison walks both paths backwards from the file name and stops at the first
		// differing segment.
		var commonSuffixLength = originalPathSegments
			.AsEnumerable()
			.Reverse()
			.Zip(actualPathSegments.AsEnumerable().Reverse())
			.TakeWhile(e => PathComparer.Equals(e.First, e.Second))
			.Count();

		var from = originalPathSegments.Take(originalPathSegments.Length - commonSuffixLength).ToArray();
		var to = actualPathSegments.Take(actualPathSegments.Length - commonSuffixLength).ToArray();

		return new Relocation(from, to);
	}

	private bool TryGetPathCandidate(string[] path, Relocation relocation, [NotNullWhen(true)] out string? candidatePath)
	{
		// The path must begin with every From segment. A path shorter than From yields fewer
		// segments from Take and so fails. With the example relocation, C:\build\src\Lib\Bar.cs
		// becomes D:\work\Lib\Bar.cs.
		bool result = path.Take(relocation.From.Length).SequenceEqual(relocation.From, this.PathComparer);

		if (result)
		{
			candidatePath = JoinPath(relocation.To.Concat(path.Skip(relocation.From.Length)));

			return result;
		}

		candidatePath = null;

		return result;
	}

	/// <summary>
	/// Both separator kinds split the path. Consecutive separators produce empty segments, which
	/// are kept and restored when the path is joined again.
	/// </summary>
	private string[] SplitPath(string path)
	{
		return path.Split(directorySeparatorChar, altDirectorySeparatorChar);
	}

	private string JoinPath(IEnumerable<string> path)
	{
		// Joins with the primary separator only, so any alternate separators in the input come out
		// as primary ones.
		return string.Join(this.directorySeparatorChar, path);
	}

	private record Relocation(string[] From, string[] To);
}
