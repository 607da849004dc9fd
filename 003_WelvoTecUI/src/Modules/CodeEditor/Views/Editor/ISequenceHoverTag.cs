/*
 * A classification tag that may point to the sequence tag it relates to.
 */
using ActiproSoftware.Text.Tagging;

namespace WelvoTec.UI.Modules.CodeEditor.Views.Editor;

interface ISequenceHoverTag : IClassificationTag
{
    ISequenceTag? SequenceTag { get; }
}
