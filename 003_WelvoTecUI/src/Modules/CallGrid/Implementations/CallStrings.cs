/*
 * An immutable pair of name and optional namespace for a grid row. A null name throws, while a
 * null namespace is allowed.
 */
using WelvoTec.UI.Modules.CallGrid.Interfaces;

namespace WelvoTec.UI.Modules.CallGrid.Implementations;

internal class CallStrings : ICallStrings
{
    public CallStrings(string name, string? @namespace)
    {
        Name = name ?? throw new ArgumentNullException(nameof(name));
        Namespace = @namespace;
    }

    #region ICallStrings Members
    public string Name { get; }

    public string? Namespace { get; }
    #endregion
}
