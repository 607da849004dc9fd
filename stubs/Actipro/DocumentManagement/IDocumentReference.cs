// Stand-in for ActiproSoftware's recent document reference.
using System.ComponentModel;
using System.Windows.Media;

namespace ActiproSoftware.Windows.DocumentManagement;

public interface IDocumentReference : INotifyPropertyChanged
{
    Uri? Location { get; }

    string? Name { get; }

    ImageSource? ImageSourceSmall { get; set; }
}
