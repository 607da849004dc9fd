/*
 * An immutable tag that ties a text range to a code sequence, the method and document that contain
 * it, and a z-index.
 */
using System;
using WelvoTec.UI.Modules.CodeEditor.Interfaces;
using ActiproSoftware.Text.Tagging;
namespace WelvoTec.UI.Modules.CodeEditor.Views.Editor;
/// <summary>
/// <see cref="ITag"/> that represents <see cref="ICodeSequence"/>.
/// </summary>
internal class SequenceTag : ISequenceTag
{
    public SequenceTag(ICodeDocument document, ICodeMethod method, ICodeSequence sequence, int zIndex)
    {
        Document = document ?? throw new ArgumentNullException(nameof(document));
        Method = method ?? throw new ArgumentNullException(nameof(method));
        Sequence = sequence ?? throw new ArgumentNullException(nameof(sequence));
        // ZIndex is not range-checked. When sequence tags overlap at one offset, hover handling
        // keeps only the tag with the highest ZIndex.
        ZIndex = zIndex;
    }

    public ICodeDocument Document { get; }
    public ICodeMethod Method { get; }
    public ICodeSequence Sequence { get; }
    public int ZIndex { get; }
}
