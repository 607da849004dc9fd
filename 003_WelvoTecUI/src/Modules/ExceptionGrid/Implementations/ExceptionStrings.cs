/*
 * Immutable pair of an exception's display name and its namespace.
 */
using System;
using WelvoTec.UI.Modules.ExceptionGrid.Interfaces;

namespace WelvoTec.UI.Modules.ExceptionGrid.Implementations
{
    internal class ExceptionStrings : IExceptionStrings
    {
        public ExceptionStrings(string name, string @namespace)
        {
            // The name must not be null, while the namespace may be null for types without one.
            Name = name ?? throw new ArgumentNullException(nameof(name));
            Namespace = @namespace;
        }

        public string Name { get; }

        public string Namespace { get; }
    }
}
