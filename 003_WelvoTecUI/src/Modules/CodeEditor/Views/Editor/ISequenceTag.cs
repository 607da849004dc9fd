/*
 * An editor tag that binds a document, a method and a code sequence, with a stacking order given
 * by ZIndex.
 */
using ActiproSoftware.Text.Tagging;
using WelvoTec.UI.Modules.CodeEditor.Interfaces;

namespace WelvoTec.UI.Modules.CodeEditor.Views.Editor;

interface ISequenceTag : ITag
{
    ICodeDocument Document { get; }
    ICodeMethod Method { get; }
    ICodeSequence Sequence { get; }
    int ZIndex { get; }
}
