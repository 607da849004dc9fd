// Stand-in for ActiproSoftware's syntax language (the stand-in lexes nothing: text is plain).
namespace ActiproSoftware.Text.Implementation;

public class SyntaxLanguage : ISyntaxLanguage
{
    private readonly List<(Type Type, object Service)> services = [];

    public SyntaxLanguage(string key)
    {
        Key = key ?? throw new ArgumentNullException(nameof(key));
    }

    public string Key { get; }

    public void RegisterService<T>(T service) where T : class
    {
        ArgumentNullException.ThrowIfNull(service);
        services.RemoveAll(s => s.Type == typeof(T));
        services.Add((typeof(T), service));
    }

    public T? GetService<T>() where T : class
        => services.FirstOrDefault(s => s.Type == typeof(T)).Service as T ?? GetServices<T>().FirstOrDefault();

    public IEnumerable<T> GetServices<T>() where T : class => services.Select(s => s.Service).OfType<T>();
}
