/*
 * Factory for the hit-count line margin. It uses the same built-in orderings as the elapsed-time
 * margin and places itself After it, matching that factory's Before, so the two margins keep a
 * consistent order.
 */
using ActiproSoftware.Text.Utility;
using WelvoTec.UI.Core.Helpers;

namespace WelvoTec.UI.Modules.CodeEditor.Views.Editor;

internal class HitCountMarginFactory : LineMarginFactory
{
    public HitCountMarginFactory()
    {
        Key = CodeEditorMarginKeys.HitCount;

        Orderings.AddRange([
            new Ordering("Indicator", OrderPlacement.Before),
            new Ordering("Line Number", OrderPlacement.Before),
            new Ordering("Selection", OrderPlacement.After),
            new Ordering(CodeEditorMarginKeys.ElapsedTime, OrderPlacement.After),
        ]);
    }
}
