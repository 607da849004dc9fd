// Stand-in for Microsoft.Xaml.Behaviors.Wpf's Interaction: the attached Behaviors collection
// (XAML reads it through GetBehaviors and adds to it).
using System.Windows;

namespace Microsoft.Xaml.Behaviors;

public static class Interaction
{
    // Registered under another name so that XAML adds to the collection from GetBehaviors instead of setting it.
    private static readonly DependencyProperty BehaviorsProperty = DependencyProperty.RegisterAttached(
        "ShadowBehaviors", typeof(BehaviorCollection), typeof(Interaction), new FrameworkPropertyMetadata(null, OnBehaviorsChanged));

    public static BehaviorCollection GetBehaviors(DependencyObject obj)
    {
        ArgumentNullException.ThrowIfNull(obj);
        if (obj.GetValue(BehaviorsProperty) is not BehaviorCollection behaviors)
        {
            behaviors = new BehaviorCollection();
            obj.SetValue(BehaviorsProperty, behaviors);
        }
        return behaviors;
    }

    private static void OnBehaviorsChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
    {
        (e.OldValue as BehaviorCollection)?.Detach();
        (e.NewValue as BehaviorCollection)?.Attach(d);
    }
}
