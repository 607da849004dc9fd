/*
 * Settings-serializable pair of paths that maps a path recorded at build time to where the file
 * actually is on this machine. Equality compares both paths ordinally and case-sensitively, so two
 * mappings that differ only in case count as distinct entries.
 */
using System;
using System.Configuration;

namespace WelvoTec.UI.Modules.CodeEditor.Implementations;

/// <summary>
/// Stored in application settings as XML.
/// </summary>
[SettingsSerializeAs(SettingsSerializeAs.Xml)]
public class CodePathMapping : IEquatable<CodePathMapping>
{
	/// <summary>
	/// This constructor leaves both paths null so that a serializer can create the object and set
	/// its properties afterwards.
	/// </summary>
	public CodePathMapping()
	{
		OriginalPath = null;
		ActualPath = null;
	}

	public CodePathMapping(string originalPath, string actualPath)
	{
		OriginalPath = originalPath ?? throw new ArgumentNullException(nameof(originalPath));
		ActualPath = actualPath ?? throw new ArgumentNullException(nameof(actualPath));
	}

	public string? OriginalPath { get; set; }
	public string? ActualPath { get; set; }

	/// <summary>
	/// This comparison is ordinal, independent of the path comparer used when the mapping is
	/// applied.
	/// </summary>
	public bool Equals(CodePathMapping? other)
	{
		return other is not null
			&& string.Equals(OriginalPath, other.OriginalPath, StringComparison.Ordinal)
			&& string.Equals(ActualPath, other.ActualPath, StringComparison.Ordinal);
	}

	public override bool Equals(object? obj)
	{
		return obj is CodePathMapping mapping && Equals(mapping);
	}

	/// <summary>
	/// Combines the same two fields that Equals compares, so equal mappings hash equally.
	/// </summary>
	public override int GetHashCode()
	{
		return HashCode.Combine(OriginalPath, ActualPath);
	}
}
