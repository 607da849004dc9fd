/*
 * One sequence point of a method's IL: the offset where it starts, its source line and column
 * range, and flags such as Hidden or Extern. The single-argument constructor builds a hidden point
 * with no source position.
 */
using System.Reflection.Metadata;
using System.Text;
using WelvoTec.UI.Modules.CodeEditor.Interfaces;

namespace WelvoTec.UI.Modules.CodeEditor.Implementations;

internal class CodeSequence : ICodeSequence
{
	/// <summary>
	/// A hidden sequence uses the metadata hidden-line marker for both lines and zero for both
	/// columns.
	/// </summary>
	public CodeSequence(int offset)
		: this(offset, SequencePoint.HiddenLine, SequencePoint.HiddenLine, 0, 0, CodeSequenceFlags.Hidden)
	{
	}

	public CodeSequence(int offset, int startLine, int endLine,
		int startColumn, int endColumn, CodeSequenceFlags flags)
	{
		Offset = offset;
		StartLine = startLine;
		EndLine = endLine;
		StartColumn = startColumn;
		EndColumn = endColumn;
		Flags = flags;
	}

	public int Offset { get; }
	public int StartLine { get; }
	public int EndLine { get; }
	public int StartColumn { get; }
	public int EndColumn { get; }
	public CodeSequenceFlags Flags { get; }
	public bool IsHidden => Flags.HasFlag(CodeSequenceFlags.Hidden);
	public bool IsExtern => Flags.HasFlag(CodeSequenceFlags.Extern);
	/// <summary>
	/// Column information counts as present only when both columns are positive. A zero column
	/// means the range covers whole lines.
	/// </summary>
	public bool HasColumns => this.StartColumn > 0 && this.EndColumn > 0;

	public override string ToString()
	{
		StringBuilder builder = new();

		builder.Append(Offset.ToString("X")).Append(": ");

		if (Flags == CodeSequenceFlags.None)
		{
			builder.Append($"{StartLine}:{StartColumn} - {EndLine}:{EndColumn}");
		}
		else
		{
			builder.Append(Flags.ToString());
		}

		return builder.ToString();
	}
}
