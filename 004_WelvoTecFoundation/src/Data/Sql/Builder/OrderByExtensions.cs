/*
 * Shorthand overloads over IOrderByBuilder.OrderBy. They fill in a missing direction with
 * Ascending and missing options with None, and return the builder so that calls can be chained.
 */
using System.ComponentModel;

namespace WelvoTec.Foundation.Data.Sql.Builder;

public static class OrderByExtensions
{
    /// <summary>
    /// Keeps the given direction and applies no collation.
    /// </summary>
    public static IOrderByBuilder OrderBy(
        this IOrderByBuilder builder,
        string expression,
        ListSortDirection direction)
        => builder.OrderBy(expression, direction, OrderByOptions.None);

    public static IOrderByBuilder OrderBy(
        this IOrderByBuilder builder,
        string expression)
        => builder.OrderBy(expression, ListSortDirection.Ascending, OrderByOptions.None);

    public static IOrderByBuilder OrderBy(
        this IOrderByBuilder builder,
        string expression,
        OrderByOptions options)
        => builder.OrderBy(expression, ListSortDirection.Ascending, options);

    /// <summary>
    /// The descending variants differ from the ones above only in the direction they pass.
    /// </summary>
    public static IOrderByBuilder OrderByDescending(
        this IOrderByBuilder builder,
        string expression)
        => builder.OrderBy(expression, ListSortDirection.Descending, OrderByOptions.None);

    public static IOrderByBuilder OrderByDescending(
        this IOrderByBuilder builder,
        string expression,
        OrderByOptions options)
        => builder.OrderBy(expression, ListSortDirection.Descending, options);
}
