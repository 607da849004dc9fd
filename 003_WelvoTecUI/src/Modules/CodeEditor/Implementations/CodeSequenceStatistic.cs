/*
 * Immutable statistics for one code sequence: the elapsed time and hit count recorded for it.
 */
using System;
using WelvoTec.Foundation.Common;
using WelvoTec.UI.Modules.CodeEditor.Interfaces;

namespace WelvoTec.UI.Modules.CodeEditor.Implementations;

internal class CodeSequenceStatistic : ICodeSequenceStatistic
{
	public CodeSequenceStatistic(ICodeSequence sequence, ProfilerTimeSpan elapsedTime, double hitCount)
	{
		Sequence = sequence
			?? throw new ArgumentNullException(nameof(sequence));
		ElapsedTime = elapsedTime;
		HitCount = hitCount;
	}

	/// <summary>
	/// This is the sequence object itself, which CodeMethodStatistic uses as its dictionary key.
	/// </summary>
	public ICodeSequence Sequence { get; }
	public ProfilerTimeSpan ElapsedTime { get; }
	public double HitCount { get; }
}
