using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;

namespace WelvoTec.Foundation.Data.Sql;

/// <summary>
///     Provides SQL helper methods.
/// </summary>
public static class SqlHelper
{
    /// <summary>
    ///     Returns a parenthesized logical <see langword="or" /> expression with the specified operands.
    /// </summary>
    /// <param name="operands">The operand expressions.</param>
    /// <exception cref="ArgumentNullException"><paramref name="operands" /> is <see langword="null" />.</exception>
    public static string Or( IEnumerable<string> operands )
    {
        ArgumentNullException.ThrowIfNull( operands, nameof( operands ) );

        return ConcatExpressions( " or ", operands );
    }
    /// <summary>
    ///     Returns a parenthesized logical <see langword="and" /> expression with the specified operands.
    /// </summary>
    /// <param name="operands">The operand expressions.</param>
    /// <exception cref="ArgumentNullException"><paramref name="operands" /> is <see langword="null" />.</exception>
    public static string And( IEnumerable<string> operands )
    {
        ArgumentNullException.ThrowIfNull( operands, nameof( operands ) );

        return ConcatExpressions( " and ", operands );
    }
    /// <summary>
    ///     Concatenates a sequence of expressions using the specified separator after enclosing them in parentheses.
    /// </summary>
    /// <param name="separator">The separator string.</param>
    /// <param name="expressions">The expressions to concatenate.</param>
    private static string ConcatExpressions( string separator, IEnumerable<string> expressions )
    {
        // Each operand is wrapped in parentheses so that its own and/or operators cannot bind with
        // the separator. For example, a and b, or c, gives "(a and b) or (c)". An empty sequence
        // returns an empty string, and a null element gives "()".
        expressions = expressions.Select( expression => $"({expression})" );
        return string.Join( separator, expressions );
    }


    /// <summary>
    ///     Determines whether the specified name is safe to use as a table name in SQL.
    /// </summary>
    /// <param name="tableName">The table name.</param>
    /// <exception cref="ArgumentNullException"><paramref name="tableName" /> is <see langword="null" />.</exception>
    public static bool IsValidTableName( string tableName )
    {
        ArgumentNullException.ThrowIfNull( tableName, nameof( tableName ) );

        // Requires at least one character, and allows only ASCII letters, digits and underscores,
        // so an empty name is rejected.
        return Regex.IsMatch( tableName, @"^[a-zA-Z_0-9]+$" );
    }
}
