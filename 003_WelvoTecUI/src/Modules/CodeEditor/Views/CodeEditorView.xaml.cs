/*
 * Docked tool view that hosts the editor and moves its caret when a CodeEditorNavigationMessage
 * arrives. Its messenger subscription follows the visual lifetime: it registers on Loaded and
 * unregisters on Unloaded, so it can be docked and undocked repeatedly. A view made with the
 * parameterless constructor has a null messenger and never receives messages.
 */
using CommunityToolkit.Mvvm.Messaging;
using WelvoTec.UI.Core.Mvvm.Docking;
using WelvoTec.UI.Modules.CodeEditor.Implementations;
using WelvoTec.UI.Modules.CodeEditor.Interfaces;

namespace WelvoTec.UI.Modules.CodeEditor.Views;

/// <summary>
/// Interaction logic for CodeEditorView.xaml
/// </summary>
internal partial class CodeEditorView : ToolView, IRecipient<CodeEditorNavigationMessage>
{
    private readonly IMessenger? messenger;

    public CodeEditorView()
    {
        InitializeComponent();

        Loaded += CodeEditorView_Loaded;
        Unloaded += CodeEditorView_Unloaded;
    }

    /// <summary>
    /// Chains to this() so InitializeComponent and the Loaded/Unloaded hooks are in place before
    /// the DataContext is set.
    /// </summary>
    public CodeEditorView(ICodeEditorViewModel viewModel, IMessenger messenger)
        : this()
    {
        DataContext = viewModel ?? throw new ArgumentNullException(nameof(viewModel));
        this.messenger = messenger ?? throw new ArgumentNullException(nameof(messenger));
    }

    private void CodeEditorView_Loaded(object? sender, System.Windows.RoutedEventArgs e)
    {
        // The check stops a second registration when Loaded fires again with no Unloaded in
        // between.
        if (messenger is not null &&
            !messenger.IsRegistered<CodeEditorNavigationMessage>(this))
        {
            messenger.RegisterAll(this);
        }
    }

    private void CodeEditorView_Unloaded(object? sender, System.Windows.RoutedEventArgs e)
    {
        messenger?.UnregisterAll(this);
    }

    public void Receive(CodeEditorNavigationMessage message)
    {
        // If the editor has no active view yet, the message is dropped.
        if (editor.SyntaxEditor.ActiveView is not {} activeView)
        {
            return;
        }

        var position = new ActiproSoftware.Text.TextPosition(message.Line - 1, message.Column - 1);
        activeView.Selection.CaretPosition = position;

        // The target line is anchored at the bottom of the viewport. Allowing scrolling past the
        // document end lets lines near the end reach that anchor.
        activeView.Scroller.ScrollTo(new ActiproSoftware.Windows.Controls.SyntaxEditor.TextViewScrollState(position, ActiproSoftware.Windows.Controls.SyntaxEditor.TextViewVerticalAnchorPlacement.Bottom, 0, 0)
        {
            CanScrollPastDocumentEnd = true,
        });
    }
}
