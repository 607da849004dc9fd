/*
 * Copies a params array into a new object array with every null entry dropped; a null array itself
 * throws.
 */
using System.Linq;
using Nito.Disposables.Internals;

namespace WelvoTec.UI.Core.Helpers;

internal static class ActivatorHelper
{
    public static object[] ToParameters(params object?[] parameters)
    {
        ArgumentNullException.ThrowIfNull(parameters);

        return parameters.WhereNotNull().ToArray();
    }
}
