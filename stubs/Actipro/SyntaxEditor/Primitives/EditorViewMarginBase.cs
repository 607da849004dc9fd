// Stand-in for ActiproSoftware's base class of margin controls.
using System.Windows;
using System.Windows.Controls;
using ActiproSoftware.Text.Utility;
using ActiproSoftware.Windows.Controls.SyntaxEditor.Margins;

namespace ActiproSoftware.Windows.Controls.SyntaxEditor.Primitives;

public abstract class EditorViewMarginBase : Control, IEditorViewMargin
{
    protected EditorViewMarginBase(IEditorView view, string key, EditorViewMarginPlacement placement, IEnumerable<Ordering>? orderings = null)
    {
        View = view ?? throw new ArgumentNullException(nameof(view));
        Key = key ?? throw new ArgumentNullException(nameof(key));
        Placement = placement;
        Orderings = orderings?.ToList() ?? [];
    }

    public IEditorView View { get; }

    public string Key { get; }

    public EditorViewMarginPlacement Placement { get; }

    public IEnumerable<Ordering> Orderings { get; }

    public FrameworkElement VisualElement => this;

    public virtual void Draw(TextViewDrawContext context)
    {
    }
}
