/*
 * Describes one method of a profiled module by its metadata token and its code sequences. The
 * sequences are stored sorted by IL offset, which the binary search in CodeMethodStatisticBuilder
 * relies on.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using WelvoTec.Foundation.Data.Objects;
using WelvoTec.Shared;
using WelvoTec.UI.Modules.CodeEditor.Interfaces;

namespace WelvoTec.UI.Modules.CodeEditor.Implementations;

internal class CodeMethod : ICodeMethod
{
	public CodeMethod(ProfiledModule module, int methodDefinitionToken,
		IEnumerable<ICodeSequence> sequences)
	{
		ArgumentNullException.ThrowIfNull(sequences);

		Module = module
			?? throw new ArgumentNullException(nameof(module));
		MethodDefinitionToken = methodDefinitionToken;
		// Sorting here establishes the ascending-offset order that offset lookups depend on.
		Sequences = sequences.OrderBy(s => s.Offset).ToReadOnlyCollection();
	}

	public ProfiledModule Module { get; }
	public int MethodDefinitionToken { get; }
	public IReadOnlyList<ICodeSequence> Sequences { get; }
}
