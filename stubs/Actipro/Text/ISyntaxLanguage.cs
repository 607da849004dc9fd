// Stand-in for ActiproSoftware's syntax language: a key and a set of language services.
namespace ActiproSoftware.Text;

public interface ISyntaxLanguage
{
    string Key { get; }

    void RegisterService<T>(T service) where T : class;

    /// <summary>The service registered as <typeparamref name="T"/>, or else the first registered service that is a <typeparamref name="T"/>.</summary>
    T? GetService<T>() where T : class;

    IEnumerable<T> GetServices<T>() where T : class;
}
