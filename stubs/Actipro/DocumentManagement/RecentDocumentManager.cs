// Stand-in for ActiproSoftware's RecentDocumentManager: keeps the ten most recently opened
// documents, newest first, and serializes them to a string (one uri a line).
using System.Collections.ObjectModel;

namespace ActiproSoftware.Windows.DocumentManagement;

public class RecentDocumentManager
{
    private const int MaxDocumentCount = 10;

    public ObservableCollection<IDocumentReference> Documents { get; } = [];

    public IDocumentReference NotifyDocumentOpened(Uri location)
    {
        ArgumentNullException.ThrowIfNull(location);
        var document = Documents.FirstOrDefault(d => d.Location == location) ?? new DocumentReference(location);
        Documents.Remove(document);
        Documents.Insert(0, document);
        while (Documents.Count > MaxDocumentCount)
        {
            Documents.RemoveAt(Documents.Count - 1);
        }
        return document;
    }

    public string Serialize() => string.Join("\n", Documents.Select(d => d.Location?.AbsoluteUri));

    public void Deserialize(string value)
    {
        ArgumentNullException.ThrowIfNull(value);
        Documents.Clear();
        foreach (var line in value.Split('\n', StringSplitOptions.RemoveEmptyEntries))
        {
            if (Uri.TryCreate(line, UriKind.Absolute, out var location))
            {
                Documents.Add(new DocumentReference(location));
            }
        }
    }
}
