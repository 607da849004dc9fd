/*
 * Tests whether a PropertyChanged notification covers a given property; a null or empty
 * PropertyName counts as every property changing, so it matches any name.
 */
using System.ComponentModel;

namespace WelvoTec.UI.Core.Helpers;

internal static class PropertyChangedEventArgsExtensions
{
    public static bool IsPropertyChanged(this PropertyChangedEventArgs args, string propertyName)
    {
        ArgumentNullException.ThrowIfNull(args, nameof(args));
        ArgumentNullException.ThrowIfNull(propertyName, nameof(propertyName));

        return string.IsNullOrEmpty(args.PropertyName) || args.PropertyName == propertyName;
    }
}
