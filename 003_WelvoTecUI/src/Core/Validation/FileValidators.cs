using System.IO;
using FluentValidation;

namespace WelvoTec.UI.Core.Validation;

/// <summary>
/// Provides <see cref="IRuleBuilder{T,TProperty}" /> extensions for validating whether a file exists and whether the file extension is allowed.
/// </summary>
internal static class FileValidators
{
	/// <summary>
	/// Defines a validator for a path that verifies that the file exists.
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
	public static IRuleBuilderOptions<T, string> FileExists<T>(this IRuleBuilder<T, string> ruleBuilder)
	{
		ArgumentNullException.ThrowIfNull(ruleBuilder);
		// Blank paths pass here as well. File.Exists returns false for directories and paths it
		// cannot access.
		return ruleBuilder.Must(path => string.IsNullOrWhiteSpace(path) || File.Exists(path)).WithMessage(Strings.FileExistsValidatorMessage);
	}

	/// <summary>
	/// Defines a validator for a path that verifies that the file extension is one of the allowed extensions.
	/// </summary>
	/// <typeparam name="T">
	/// The type of object being validated.
	/// </typeparam>
	/// <param name="ruleBuilder">The rule builder on which the validator is being defined.</param>
	/// <param name="extensions">The allowed file extensions.</param>
	/// <returns>
	/// A rule builder options object.
	/// </returns>
	/// <exception cref="System.ArgumentNullException">
	/// Thrown when <paramref name="ruleBuilder"/> or <paramref name="extensions"/> is <see langword="null"/>.
	/// </exception>
	public static IRuleBuilderOptions<T, string> AllowedFileExtensions<T>(this IRuleBuilder<T, string> ruleBuilder, params IEnumerable<string> extensions)
	{
		ArgumentNullException.ThrowIfNull(ruleBuilder);
		ArgumentNullException.ThrowIfNull(extensions);
		// Extensions are given without a dot, so "TXT" becomes ".txt". The list is built once when
		// the rule is defined, and a null entry would throw at that point.
		string[] extensionArray = extensions.Select(e => "." + e.ToLower()).ToArray();

		string errorMsg = string.Format(
			Strings.AllowedFileExtensionsValidatorMessage,
			string.Join(", ", extensionArray));

		// The comparison ignores case, so "report.TXT" matches ".txt". A path with no extension
		// yields an empty string, which never matches, while blank paths still pass.
		return ruleBuilder.Must(path =>
			string.IsNullOrWhiteSpace(path) ||
			extensionArray.Contains(Path.GetExtension(path), StringComparer.OrdinalIgnoreCase)).WithMessage(errorMsg);
	}
}
