// Stand-in for ActiproSoftware's code document: a text document with a syntax language.
namespace ActiproSoftware.Text;

public interface ICodeDocument : ITextDocument
{
    ISyntaxLanguage Language { get; set; }
}
