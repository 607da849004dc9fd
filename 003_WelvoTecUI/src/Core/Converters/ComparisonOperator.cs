/*
 * Names six comparison operators, from Equal through LessThanOrEqual, as values.
 */
namespace WelvoTec.UI.Core.Converters;

internal enum ComparisonOperator
{
    Equal,
    NotEqual,
    GreaterThan,
    GreaterThanOrEqual,
    LessThan,
    LessThanOrEqual
}
