// Stand-in for Microsoft.Xaml.Behaviors.Wpf's Behavior<T>: a behavior for elements of type T.
using System.Windows;

namespace Microsoft.Xaml.Behaviors;

public abstract class Behavior<T> : Behavior where T : DependencyObject
{
    protected Behavior()
        : base(typeof(T))
    {
    }

    protected new T AssociatedObject => (T)base.AssociatedObject!;
}
