/*
 * Builds one line margin for each editor view that the editor requests. It passes its own key,
 * placement and orderings to that margin and applies the configured style to it. Key, placement
 * and margin style are dependency properties, so XAML can set or bind them, while Orderings is a
 * plain collection filled in beforehand. Key must be set before CreateMargins runs.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows;
using ActiproSoftware.Text.Utility;
using ActiproSoftware.Windows.Controls.SyntaxEditor;
using ActiproSoftware.Windows.Controls.SyntaxEditor.Margins;
using ActiproSoftware.Windows.Controls.SyntaxEditor.Margins.Implementation;
namespace WelvoTec.UI.Modules.CodeEditor.Views.Editor;
/// <summary>
/// Implements a factory for <see cref="LineMargin">LineMargins</see> that applies a
/// <see cref="Style" /> to each created margin.
/// </summary>
internal class LineMarginFactory : DependencyObject, IEditorViewMarginFactory
{
    public static readonly DependencyProperty KeyProperty = DependencyProperty.Register(
        nameof(Key),
        typeof(string),
        typeof(LineMarginFactory),
        new PropertyMetadata(default(string)));

    public static readonly DependencyProperty MarginStyleProperty = DependencyProperty.Register(
        nameof(MarginStyle),
        typeof(Style),
        typeof(LineMarginFactory),
        new PropertyMetadata(default(Style)));

    public static readonly DependencyProperty PlacementProperty = DependencyProperty.Register(
        nameof(Placement),
        typeof(EditorViewMarginPlacement),
        typeof(LineMarginFactory),
        new PropertyMetadata(EditorViewMarginPlacement.Left));

    /// <inheritdoc />
    public IEditorViewMarginCollection CreateMargins(IEditorView view)
    {
        ArgumentNullException.ThrowIfNull(view);

        // Key has no default value, so an unset Key fails here with InvalidOperationException
        // instead of reaching the margin constructor, which would throw ArgumentNullException.
        if (Key is null)
            throw new InvalidOperationException($"{nameof(Key)} property is null.");

        // A null MarginStyle leaves the margin on its default style; the margin subscribes to the
        // view's layout and margin-destroyed events in its constructor.
        var margin = new LineMargin(Key, Placement, Orderings, view)
        {
            Style = MarginStyle
        };

        var collection = new EditorViewMarginCollection();
        collection.Add(margin);

        return collection;
    }

    /// <inheritdoc />
    public string Key
    {
        get => (string)GetValue(KeyProperty);
        set => SetValue(KeyProperty, value);
    }

    /// <inheritdoc />
    public EditorViewMarginPlacement Placement
    {
        get => (EditorViewMarginPlacement)GetValue(PlacementProperty);
        set => SetValue(PlacementProperty, value);
    }

    /// <inheritdoc />
    public Collection<Ordering> Orderings { get; } = [];

    /// <summary>
    /// This style is applied to every margin created, so a style targeting LineMargin can supply
    /// the LineTemplate used to render each line.
    /// </summary>
    public Style MarginStyle
    {
        get => (Style)GetValue(MarginStyleProperty);
        set => SetValue(MarginStyleProperty, value);
    }
}
