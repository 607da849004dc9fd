/*
 * Defines a user control whose Time dependency property holds a nullable ProfilerTimeSpan. It
 * defaults to null because no metadata is registered, and the getter unboxes the stored value.
 */
using System.Windows;
using System.Windows.Controls;
using WelvoTec.Foundation.Common;

namespace WelvoTec.UI.Modules.CallGrid.Views;

internal partial class TimeCell : UserControl
{
    public static readonly DependencyProperty TimeProperty =
        DependencyProperty.Register(
            nameof(Time),
            typeof(ProfilerTimeSpan?),
            typeof(TimeCell));

    public TimeCell()
    {
        InitializeComponent();
    }

    public ProfilerTimeSpan? Time
    {
        get => (ProfilerTimeSpan?)GetValue(TimeProperty);
        set => SetValue(TimeProperty, value);
    }
}
