// Stand-in for ActiproSoftware's language definition loader: reads the language key (LanguageKey) from the
// definition's XML root (the stand-in does no highlighting from the definition).
using System.Xml.Linq;

namespace ActiproSoftware.Text.Implementation;

public class SyntaxLanguageDefinitionSerializer
{
    public ISyntaxLanguage LoadFromStream(Stream stream)
    {
        ArgumentNullException.ThrowIfNull(stream);
        var root = XDocument.Load(stream).Root ?? throw new InvalidDataException("The language definition is empty.");
        var key = root.Attribute("LanguageKey")?.Value ?? throw new InvalidDataException("The language definition has no LanguageKey.");
        return new SyntaxLanguage(key);
    }
}
