/*
 * Supplies syntax languages for the code editor, keyed by symbol language GUID. Basic, C++ and C#
 * are deserialized from byte-array definitions on first request and then cached. Any other GUID
 * gets one shared plain-text language. Every language created here gets the same sequence tagger
 * provider, hover tagger provider and hover handler instances, so sequence tagging and hovers are
 * available whatever the language.
 */
using System.IO;

using ActiproSoftware.Text;
using ActiproSoftware.Text.Implementation;
using ActiproSoftware.Text.Tagging.Implementation;

using WelvoTec.Foundation.Symbols;
using WelvoTec.UI.Modules.CodeEditor.Interfaces;
using WelvoTec.UI.Modules.CodeEditor.Views.Editor;

namespace WelvoTec.UI.Modules.CodeEditor.Implementations;

internal class CodeLanguageService : ICodeLanguageService
{
    private static readonly Dictionary<Guid, byte[]> languageDefinitions = new()
    {
        [SymbolLanguages.Basic] = LanguageDefinitions.VB,
        [SymbolLanguages.Cpp] = LanguageDefinitions.Cpp,
        [SymbolLanguages.CSharp] = LanguageDefinitions.CSharp
    };

    private readonly ISyntaxLanguage plainTextLanguage;

    private readonly Dictionary<Guid, ISyntaxLanguage> languages = [];

    /// <summary>
    /// One instance of each provider, and of the handler below, is shared by every language this
    /// service creates.
    /// </summary>
    private readonly CodeDocumentTaggerProvider<SequenceTagger> sequenceTaggerProvider = new(typeof(SequenceTagger));
    private readonly TextViewTaggerProvider<SequenceHoverTagger> sequenceHoverTaggerProvider = new(typeof(SequenceHoverTagger));
    private readonly SequenceHoverHandler sequenceHoverHandler = new();

    public CodeLanguageService()
    {
        plainTextLanguage = CreatePlainTextLanguage();
    }

    private ISyntaxLanguage CreatePlainTextLanguage()
    {
        SyntaxLanguage language = new("PlainText");

        RegisterLanguageServices(language);

        return language;
    }

    public ISyntaxLanguage GetSyntaxLanguage(Guid symbolLanguage)
    {
        // Unknown GUIDs get the plain-text language without any caching, so each such call repeats
        // the definition lookup. A known GUID is deserialized only once per service instance.
        if (!languages.TryGetValue(symbolLanguage, out ISyntaxLanguage? language))
        {
            if (!languageDefinitions.TryGetValue(symbolLanguage, out byte[]? languageDefinition))
            {
                return plainTextLanguage;
            }

            language = CreateSyntaxLanguage(languageDefinition);

            languages.Add(symbolLanguage, language);
        }

        return language;
    }

    private ISyntaxLanguage CreateSyntaxLanguage(byte[] languageDefinition)
    {
        ISyntaxLanguage language;

        SyntaxLanguageDefinitionSerializer serializer = new();

        // The stream only wraps the definition bytes and is disposed as soon as the language has
        // been loaded.
        using (MemoryStream stream = new(languageDefinition))
        {
            language = serializer.LoadFromStream(stream);
        }

        RegisterLanguageServices(language);

        return language;
    }

    private void RegisterLanguageServices(ISyntaxLanguage language)
    {
        language.RegisterService(sequenceTaggerProvider);
        language.RegisterService(sequenceHoverTaggerProvider);
        language.RegisterService(sequenceHoverHandler);
    }
}
