namespace WelvoTec.Foundation.Resources;

/// <summary>
/// Resources that ship inside the assembly; CreateDatabaseScript is the schema run by
/// ProfilerDatabase.Create.
/// </summary>
internal static class ProfilerResources
{
    public static string CreateDatabaseScript { get; } = ReadResource("CreateDatabase.sql");

    private static string ReadResource(string name)
    {
        var assembly = typeof(ProfilerResources).Assembly;
        using var stream = assembly.GetManifestResourceStream($"{typeof(ProfilerResources).Namespace}.{name}")
            ?? throw new InvalidOperationException($"Resource '{name}' is missing.");
        using var reader = new StreamReader(stream);
        return reader.ReadToEnd();
    }
}
