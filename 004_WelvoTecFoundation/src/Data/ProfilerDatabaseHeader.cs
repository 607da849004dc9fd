/*
 * A typed, named value stored as a row in the Headers table. The default is never stored: setting
 * a value equal to the default deletes the row, and a missing row reads back as the default, so
 * the two cannot be told apart.
 */
namespace WelvoTec.Foundation.Data;

internal class ProfilerDatabaseHeader<T>
{
    public ProfilerDatabaseHeader(string name, T defaultValue = default!)
    {
        Name = name ?? throw new ArgumentNullException(nameof(name));
        DefaultValue = defaultValue;
    }

    public string Name { get; }
    public T DefaultValue { get; }

    public T GetValue(IProfilerDatabaseConnection connection)
    {
        ArgumentNullException.ThrowIfNull(connection);

        // A missing row makes TryExecuteScalar return false, so the default is returned instead.
        if (connection.TryExecuteScalar("select Value from Headers where Name = @Name", new { Name }, out T result))
        {
            return result;
        }

        return DefaultValue;
    }

    public void SetValue(IProfilerDatabaseConnection connection, T value)
    {
        ArgumentNullException.ThrowIfNull(connection);

        // For a bool header with default true, setting true deletes the row and a later read still
        // gives true.
        if (EqualityComparer<T>.Default.Equals(value, DefaultValue))
        {
            connection.ExecuteNonQuery("delete from Headers where Name = @Name", new { Name });
        }
        else
        {
            connection.ExecuteNonQuery(
                "insert or replace into Headers (Name, Value) values (@Name, @Value)",
                new
                {
                    Name,
                    Value = value
                });
        }
    }
}
