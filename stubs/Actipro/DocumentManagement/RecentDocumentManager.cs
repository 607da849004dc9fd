// Stand-in for ActiproSoftware's RecentDocumentManager: keeps the most recently opened documents,
// newest first, and serializes them to a string (one "pinned|ticks|uri" line per document).
using System.Collections.ObjectModel;
using System.Globalization;

namespace ActiproSoftware.Windows.DocumentManagement;

public class RecentDocumentManager
{
    public ObservableCollection<IDocumentReference> Documents { get; } = [];

    public int MaxDocumentCount { get; set; } = 10;

    public IDocumentReference NotifyDocumentOpened(Uri location)
    {
        ArgumentNullException.ThrowIfNull(location);
        var document = Documents.FirstOrDefault(d => d.Location == location) ?? new DocumentReference(location);
        Documents.Remove(document);
        document.LastOpenedDateTime = DateTime.Now;
        Documents.Insert(0, document);
        while (Documents.Count > MaxDocumentCount && Documents.LastOrDefault(d => !d.IsPinnedRecentDocument) is { } oldest)
        {
            Documents.Remove(oldest);
        }
        return document;
    }

    public string Serialize()
    {
        return string.Join("\n", Documents.Select(d => string.Join("|",
            d.IsPinnedRecentDocument ? "1" : "0",
            d.LastOpenedDateTime.Ticks.ToString(CultureInfo.InvariantCulture),
            d.Location?.AbsoluteUri)));
    }

    public void Deserialize(string value)
    {
        ArgumentNullException.ThrowIfNull(value);
        Documents.Clear();
        foreach (var line in value.Split('\n', StringSplitOptions.RemoveEmptyEntries))
        {
            var parts = line.Split('|', 3);
            if (parts.Length == 3
                && long.TryParse(parts[1], NumberStyles.Integer, CultureInfo.InvariantCulture, out var ticks)
                && Uri.TryCreate(parts[2], UriKind.Absolute, out var location))
            {
                Documents.Add(new DocumentReference(location)
                {
                    IsPinnedRecentDocument = parts[0] == "1",
                    LastOpenedDateTime = new DateTime(ticks)
                });
            }
        }
    }
}
