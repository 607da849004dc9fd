/*
 * Adds a rule that accepts a null, blank or fully qualified path; for example, "data\file.txt"
 * fails with the full-path message.
 */
using FluentValidation;
using JetBrains.Annotations;

namespace WelvoTec.UI.Core.Validation;

internal static class PathValidators
{
	public static IRuleBuilderOptions<T, string?> FullPath<T>([NotNull] this IRuleBuilder<T, string?> ruleBuilder)
	{
		ArgumentNullException.ThrowIfNull(ruleBuilder);

		return ruleBuilder.Must(path => string.IsNullOrWhiteSpace(path) || Path.IsPathFullyQualified(path))
						  .WithMessage(Strings.FullPathValidatorMessage);
	}
}
