// Stand-in for ActiproSoftware's recent document reference.
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Windows.Media;

namespace ActiproSoftware.Windows.DocumentManagement;

public class DocumentReference : IDocumentReference
{
    private ImageSource? imageSourceSmall;

    public DocumentReference(Uri location)
    {
        Location = location ?? throw new ArgumentNullException(nameof(location));
    }

    public event PropertyChangedEventHandler? PropertyChanged;

    public Uri? Location { get; }

    public string? Name => Location is { IsFile: true } ? Path.GetFileName(Location.LocalPath) : Location?.ToString();

    public ImageSource? ImageSourceSmall { get => imageSourceSmall; set => Set(ref imageSourceSmall, value); }

    private void Set<T>(ref T field, T value, [CallerMemberName] string? propertyName = null)
    {
        if (!EqualityComparer<T>.Default.Equals(field, value))
        {
            field = value;
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
