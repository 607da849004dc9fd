/*
 * A classification tag that marks the hovered sequence with the Hover type, so the registered
 * hover highlighting paints it, and keeps the sequence tag it came from.
 */
using System;
using ActiproSoftware.Text.Tagging.Implementation;
namespace WelvoTec.UI.Modules.CodeEditor.Views.Editor;

internal class SequenceHoverTag : ClassificationTag, ISequenceHoverTag
{
    public SequenceHoverTag(ISequenceTag sequenceTag) : base(CodeEditorClassificationTypes.Hover)
    {
        SequenceTag = sequenceTag ?? throw new ArgumentNullException(nameof(sequenceTag));
    }

    public ISequenceTag SequenceTag { get; }
}
