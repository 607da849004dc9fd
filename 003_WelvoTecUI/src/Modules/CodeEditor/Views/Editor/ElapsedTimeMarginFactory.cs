/*
 * Factory for the elapsed-time line margin. Its orderings place it relative to the built-in
 * Indicator, Line Number and Selection margins and to the hit-count margin. HitCountMarginFactory
 * declares the mirror ordering, so the two rules agree.
 */
using ActiproSoftware.Text.Utility;
using WelvoTec.UI.Core.Helpers;

namespace WelvoTec.UI.Modules.CodeEditor.Views.Editor;

internal class ElapsedTimeMarginFactory : LineMarginFactory
{
    public ElapsedTimeMarginFactory()
    {
        Key = CodeEditorMarginKeys.ElapsedTime;

        Orderings.AddRange([
            new Ordering("Indicator", OrderPlacement.Before),
            new Ordering("Line Number", OrderPlacement.Before),
            new Ordering("Selection", OrderPlacement.After),
            new Ordering(CodeEditorMarginKeys.HitCount, OrderPlacement.Before),
        ]);
    }
}
