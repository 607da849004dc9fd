/*
 * Holds the per-sequence statistics collected for a method, along with the method and its profiled
 * counterpart. It keeps the statistics both as an ordered list and in a dictionary keyed by
 * sequence, for direct lookup from a sequence object.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using WelvoTec.Foundation.Data.Objects;
using WelvoTec.Shared;
using WelvoTec.UI.Modules.CodeEditor.Interfaces;

namespace WelvoTec.UI.Modules.CodeEditor.Implementations;

internal class CodeMethodStatistic : ICodeMethodStatistic
{
	private readonly Dictionary<ICodeSequence, ICodeSequenceStatistic> sequenceStatistics;

	public CodeMethodStatistic(ICodeMethod method, ProfiledMethod profiledMethod,
		IEnumerable<ICodeSequenceStatistic> sequenceStatistics)
	{
		ArgumentNullException.ThrowIfNull(sequenceStatistics);

		Method = method
			?? throw new ArgumentNullException(nameof(method));
		ProfiledMethod = profiledMethod
			?? throw new ArgumentNullException(nameof(profiledMethod));
		SequenceStatistics = sequenceStatistics.ToReadOnlyCollection();

		// ToDictionary throws if two statistics refer to the same sequence. Keys use the sequence
		// type's equality, which for CodeSequence is reference equality because it does not
		// override Equals.
		this.sequenceStatistics = SequenceStatistics.ToDictionary(s => s.Sequence);
	}

	public ICodeMethod Method { get; }
	/// <summary>
	/// Declared nullable, although the constructor rejects null.
	/// </summary>
	public ProfiledMethod? ProfiledMethod { get; }
	public IReadOnlyList<ICodeSequenceStatistic> SequenceStatistics { get; }

	/// <summary>
	/// The lookup succeeds only for a sequence object that is a key in the dictionary, so an
	/// equal-looking but separate sequence instance is not found.
	/// </summary>
	public bool TryGetSequenceStatistic(ICodeSequence sequence,
		[System.Diagnostics.CodeAnalysis.NotNullWhen(true)] out ICodeSequenceStatistic? statistic)
	{
		ArgumentNullException.ThrowIfNull(sequence);

		return this.sequenceStatistics.TryGetValue(sequence,
			out statistic);
	}
}
