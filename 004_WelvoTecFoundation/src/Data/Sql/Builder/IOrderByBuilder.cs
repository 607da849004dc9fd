/*
 * ORDER BY builder; each call returns a builder, so terms chain.
 */
using System.ComponentModel;

namespace WelvoTec.Foundation.Data.Sql.Builder;

public interface IOrderByBuilder
{
    IOrderByBuilder OrderBy(string expression, ListSortDirection direction, OrderByOptions options);
}
