/*
 * Declares a content host for the expansion column. It takes its look from the default style keyed
 * to this type and never receives keyboard focus or tab stops.
 */
using System.Windows;
using System.Windows.Controls;

namespace WelvoTec.UI.Core.Controls;

/// <summary>
/// Represents the expansion column content.
/// </summary>
internal class TreeListExpansionColumnContent : ContentControl
{
    static TreeListExpansionColumnContent()
    {
        DefaultStyleKeyProperty.OverrideMetadata(typeof(TreeListExpansionColumnContent), new FrameworkPropertyMetadata(typeof(TreeListExpansionColumnContent)));
        IsTabStopProperty.OverrideMetadata(typeof(TreeListExpansionColumnContent), new FrameworkPropertyMetadata(false));
        FocusableProperty.OverrideMetadata(typeof(TreeListExpansionColumnContent), new FrameworkPropertyMetadata(false));
    }
}
