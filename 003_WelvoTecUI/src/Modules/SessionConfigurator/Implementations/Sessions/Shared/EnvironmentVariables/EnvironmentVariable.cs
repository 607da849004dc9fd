/*
 * Holds one environment variable as an immutable name and value pair.
 */
using System;
using WelvoTec.UI.Modules.SessionConfigurator.Interfaces.Sessions.Shared.EnvironmentVariables;

namespace WelvoTec.UI.Modules.SessionConfigurator.Implementations.Sessions.Shared.EnvironmentVariables;

internal class EnvironmentVariable : IEnvironmentVariable
{
    public string Name { get; }

    public string Value { get; }

    public EnvironmentVariable(string name, string value)
    {
        // Only null is rejected; empty strings pass, and it is the view model's parser that keeps
        // empty names out.
        Name = name ?? throw new ArgumentNullException(nameof(name));
        Value = value ?? throw new ArgumentNullException(nameof(value));
    }
}
