/*
 * Collects order by terms in the order they are added and renders them as one SQL clause, so the
 * first term added is the primary sort key.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Text;

namespace WelvoTec.Foundation.Data.Sql.Builder;

public class OrderByBuilder : IOrderByBuilder
{
    private readonly List<string> expressions = new();

    public IOrderByBuilder OrderBy(
        string expression,
        ListSortDirection direction,
        OrderByOptions options)
    {
        ArgumentNullException.ThrowIfNull(expression);

        StringBuilder sb = new();

        sb.Append(expression);

        // Names the collation registered by CurrentCultureCollation, which must exist on the
        // connection that runs the query.
        if (options.HasFlag(OrderByOptions.UseCurrentCultureCollation))
            sb.Append(" collate CURRENT_CULTURE");

        // Ascending adds nothing and relies on SQL's default. For example, Name with Descending
        // and the collation flag becomes Name collate CURRENT_CULTURE desc.
        if (direction == ListSortDirection.Descending)
            sb.Append(" desc");

        expressions.Add(sb.ToString());

        return this;
    }

    /// <summary>
    /// Yields an empty string, not a bare order by, when no term was added. Two terms give order by
    /// A, B desc.
    /// </summary>
    public string ToSql()
        => expressions.Count > 0 ? "order by " + string.Join(", ", expressions) : string.Empty;
}
