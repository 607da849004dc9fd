/*
 * Collects timing and hit data for a method one sequence at a time, then freezes it into a
 * CodeMethodStatistic. Construction requires the method to be profiled in its module, and it
 * creates one mutable sequence builder per sequence, in offset order. Callers look up the builder
 * responsible for an IL offset and update it. ToStatistic then snapshots every builder.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using WelvoTec.Foundation.Data.Objects;
using WelvoTec.UI.Modules.CodeEditor.Interfaces;

namespace WelvoTec.UI.Modules.CodeEditor.Implementations;

internal class CodeMethodStatisticBuilder : ICodeMethodStatisticBuilder
{
	private readonly CodeSequenceStatisticBuilder[] sequenceStatisticBuilders;

	public CodeMethodStatisticBuilder(ICodeMethod method)
	{
		Method = method
			?? throw new ArgumentNullException(nameof(method));

		// A method with no profiling data cannot be built, so construction fails instead of
		// leaving ProfiledMethod null.
		if (!method.Module.TryGetMethod(method.MethodDefinitionToken, out var profiledMethod))
			throw new ArgumentException("Method has not been profiled up to now.", nameof(method));

		ProfiledMethod = profiledMethod;

		// The builders keep the ascending-offset order of method.Sequences, which the binary
		// search requires.
		this.sequenceStatisticBuilders = method.Sequences
			.Select(s => new CodeSequenceStatisticBuilder(s))
			.ToArray();
	}

	public ICodeMethod Method { get; }
	public ProfiledMethod? ProfiledMethod { get; }

	/// <summary>
	/// This throws when no sequence covers the offset: the offset lies before the first sequence,
	/// or the method has no sequences.
	/// </summary>
	public ICodeSequenceStatisticBuilder GetSequenceStatisticBuilder(int offset)
	{
		if (TryGetSequenceStatisticBuilder(offset, out var sequenceStatisticBuilder))
			return sequenceStatisticBuilder;

		throw new ArgumentException("Invalid IL offset.", nameof(offset));
	}

	/// <summary>
	/// Binary search for the sequence whose start offset is less than or equal to the offset and
	/// whose next sequence starts after the offset. The last sequence covers every offset from its
	/// start upward. For example, with starts 0, 8 and 20, offset 10 hits the median at index 1: 10
	/// is at least 8, and the next start, 20, is greater, so index 1 is returned. Offset 25 first
	/// moves the lower bound past index 1, then matches index 2 as the last sequence.
	/// </summary>
	public bool TryGetSequenceStatisticBuilder(int offset,
		[NotNullWhen(true)] out ICodeSequenceStatisticBuilder? builder)
	{
		int lowerBound = 0;
		int upperBound = this.sequenceStatisticBuilders.Length - 1;

		while (lowerBound <= upperBound)
		{
			// Computing the midpoint from the difference avoids overflowing when the bounds are
			// added together.
			int medianIndex = lowerBound + ((upperBound - lowerBound) >> 1);
			var medianSequenceStatisticBuilder = this.sequenceStatisticBuilders[medianIndex];

			if (offset < medianSequenceStatisticBuilder.Sequence.Offset)
			{
				upperBound = medianIndex - 1;
			}
			else
			{
				bool isUpperBound = medianIndex + 1 >= this.sequenceStatisticBuilders.Length;

				if (!isUpperBound)
				{
					var upperSequenceStatisticBuilder = this.sequenceStatisticBuilders[medianIndex + 1];
					// The median is the answer only if the offset falls before the next sequence
					// starts. Otherwise the search continues to the right.
					isUpperBound = offset < upperSequenceStatisticBuilder.Sequence.Offset;
				}

				if (isUpperBound)
				{
					builder = medianSequenceStatisticBuilder;

					return true;
				}

				lowerBound = medianIndex + 1;
			}
		}

		builder = null;

		return false;
	}

	public ICodeMethodStatistic ToStatistic()
	{
		// This is a lazy projection. CodeMethodStatistic materialises it once, so each builder is
		// snapshotted at that moment.
		var sequenceStatistics = this.sequenceStatisticBuilders.Select(b => b.ToStatistic());

		// ProfiledMethod cannot be null here, because the constructor throws when the lookup
		// fails.
		return new CodeMethodStatistic(Method, ProfiledMethod!, sequenceStatistics);
	}
}
