using System.IO;
using FluentValidation;

namespace WelvoTec.UI.Core.Validation;

/// <summary>
/// Provides <see cref="IRuleBuilder{T,TProperty}" /> extensions for validating whether a directory exists.
/// </summary>
internal static class DirectoryValidators
{
	/// <summary>
	/// Defines a validator for a path that verifies that the directory exists.
	/// </summary>
	/// <typeparam name="T">
	/// The type of object being validated.
	/// </typeparam>
	/// <param name="ruleBuilder">The rule builder on which the validator is being defined.</param>
	/// <returns>
	/// A rule builder options object.
	/// </returns>
	/// <exception cref="System.ArgumentNullException">
	/// Thrown when <paramref name="ruleBuilder"/> is <see langword="null"/>.
	/// </exception>
	public static IRuleBuilderOptions<T, string> DirectoryExists<T>(this IRuleBuilder<T, string> ruleBuilder)
	{
		ArgumentNullException.ThrowIfNull(ruleBuilder);
		// Blank or whitespace paths pass, so this rule only checks existence; requiring a value is
		// left to another rule.
		return ruleBuilder.Must(path => string.IsNullOrWhiteSpace(path) || Directory.Exists(path)).WithMessage(Strings.DirectoryExistsValidatorMessage);
	}
}
