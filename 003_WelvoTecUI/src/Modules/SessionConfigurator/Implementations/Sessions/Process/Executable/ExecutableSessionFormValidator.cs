/*
 * Validates an executable session form by combining the shared process-session rules with two
 * checks: the executable must be a full path to an existing .exe file, and the working directory
 * must be a full path to an existing directory.
 */
using System;

using FluentValidation;

using WelvoTec.UI.Core.Validation;
using WelvoTec.UI.Modules.SessionConfigurator.Interfaces.Sessions.Process;
using WelvoTec.UI.Modules.SessionConfigurator.Interfaces.Sessions.Process.Executable;

namespace WelvoTec.UI.Modules.SessionConfigurator.Implementations.Sessions.Process.Executable;

/// <summary>
/// Validates an executable profiling session form.
/// </summary>
internal class ExecutableSessionFormValidator : AbstractValidator<IExecutableSessionForm>
{
	public ExecutableSessionFormValidator(IValidator<IProcessSessionForm> processSessionFormValidator)
	{
		ArgumentNullException.ThrowIfNull(processSessionFormValidator);
		// Including the process validator merges its rules into this one, so their failures appear
		// in the same result.
		Include(processSessionFormValidator);

		RuleFor(f => f.ExecutablePath)
				.NotEmpty()
				.FullPath()
				.AllowedFileExtensions(["exe"])
				.FileExists()
				.WithName(Strings.ExecutableFile);

		RuleFor(f => f.WorkingDirectory)
				.NotEmpty()
				.FullPath()
				.DirectoryExists()
				.WithName(Strings.WorkingDirectory);
	}
}
