/*
 * Mutable accumulator for one sequence's elapsed time and hit count, which callers update and then
 * freeze into an immutable CodeSequenceStatistic.
 */
using System;
using WelvoTec.Foundation.Common;
using WelvoTec.UI.Modules.CodeEditor.Interfaces;

namespace WelvoTec.UI.Modules.CodeEditor.Implementations;

internal class CodeSequenceStatisticBuilder : ICodeSequenceStatisticBuilder
{
	public CodeSequenceStatisticBuilder(ICodeSequence sequence)
	{
		this.Sequence = sequence
			?? throw new ArgumentNullException(nameof(sequence));
	}

	public ICodeSequence Sequence { get; }
	/// <summary>
	/// Both values start at their defaults and are set directly by callers. The builder does not
	/// add anything up itself.
	/// </summary>
	public ProfilerTimeSpan ElapsedTime { get; set; }
	public double HitCount { get; set; }

	/// <summary>
	/// Copies the current values, so later changes to the builder do not affect the returned
	/// statistic.
	/// </summary>
	public ICodeSequenceStatistic ToStatistic()
	{
		return new CodeSequenceStatistic(this.Sequence, this.ElapsedTime, this.HitCount);
	}
}
