/*
 * Validates the ASP.NET Core session form. All process session form rules come first through
 * Include, then rules for the executable path and working directory are added.
 */
using System;
using FluentValidation;
using WelvoTec.Foundation;
using WelvoTec.UI.Core.Validation;
using WelvoTec.UI.Modules.SessionConfigurator.Interfaces.Sessions.Process;
using WelvoTec.UI.Modules.SessionConfigurator.Interfaces.Sessions.Process.AspNetCore;

namespace WelvoTec.UI.Modules.SessionConfigurator.Implementations.Sessions.Process.AspNetCore;

internal class AspNetCoreSessionFormValidator : AbstractValidator<IAspNetCoreSessionForm>
{
    public AspNetCoreSessionFormValidator(IValidator<IProcessSessionForm> processSessionFormValidator)
    {
        ArgumentNullException.ThrowIfNull(processSessionFormValidator);
        
        Include(processSessionFormValidator);

        // The executable must be a non-empty full path ending in "exe" that exists on disk.
        // Messages use the localized executable-file name.
        RuleFor(f => f.ExecutablePath)
            .NotEmpty()
            .FullPath()
            .AllowedFileExtensions(["exe"])
            .FileExists()
            .WithName(Strings.ExecutableFile);
        
        // The working directory must be a non-empty full path to an existing directory, and no
        // extension is checked.
        RuleFor(f => f.WorkingDirectory)
            .NotEmpty()
            .FullPath()
            .DirectoryExists()
            .WithName(Strings.WorkingDirectory);
    }
}
