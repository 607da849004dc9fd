/*
 * Factories that build argument exceptions, without throwing them, whose message and parameter
 * name come from the caller's argument expression.
 */
using System.Runtime.CompilerServices;

namespace WelvoTec.Shared;

public static class Exceptions
{
    public static class Argument
    {
        public static ArgumentException InvalidEnumValue(Enum value, [CallerArgumentExpression(nameof(value))] string paramName = "")
        {
            // The caller throws the result; for example, InvalidEnumValue(mode) gives "mode does
            // not support the enum value X."
            return new ArgumentException($"{paramName} does not support the enum value {value}.", paramName);
        }

        public static ArgumentOutOfRangeException Negative(object value, [CallerArgumentExpression(nameof(value))] string paramName = "")
        {
            return new ArgumentOutOfRangeException(paramName, value, paramName + " must be non-negative.");
        }
    }
}
