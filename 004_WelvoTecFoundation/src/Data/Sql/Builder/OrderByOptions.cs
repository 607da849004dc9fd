/*
 * Flags for an ORDER BY term; bit 1 requests current-culture collation.
 */
namespace WelvoTec.Foundation.Data.Sql.Builder;

[Flags]
public enum OrderByOptions
{
    None = 0,
    UseCurrentCultureCollation = 1
}
