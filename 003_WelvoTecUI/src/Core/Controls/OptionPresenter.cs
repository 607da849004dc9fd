/*
 * A lookless control with no properties of its own. The static constructor keys its default style
 * to its own type and makes it neither focusable nor a tab stop by default.
 */
using System.Windows;
using System.Windows.Controls;

using CommunityToolkit.Mvvm.Input;

namespace WelvoTec.UI.Core.Controls;

internal class OptionPresenter : Control
{
    static OptionPresenter()
    {
        DefaultStyleKeyProperty.OverrideMetadata(typeof(OptionPresenter), new FrameworkPropertyMetadata(typeof(OptionPresenter)));
        FocusableProperty.OverrideMetadata(typeof(OptionPresenter), new FrameworkPropertyMetadata(false));
        IsTabStopProperty.OverrideMetadata(typeof(OptionPresenter), new FrameworkPropertyMetadata(false));
    }
}
