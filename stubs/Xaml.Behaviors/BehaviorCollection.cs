// Stand-in for Microsoft.Xaml.Behaviors.Wpf's BehaviorCollection: attaches its behaviors to the
// element that holds it.
using System.Collections.Specialized;
using System.Windows;

namespace Microsoft.Xaml.Behaviors;

public sealed class BehaviorCollection : FreezableCollection<Behavior>
{
    private readonly List<Behavior> attached = [];

    public BehaviorCollection()
    {
        ((INotifyCollectionChanged)this).CollectionChanged += BehaviorCollection_CollectionChanged;
    }

    public DependencyObject? AssociatedObject { get; private set; }

    public void Attach(DependencyObject dependencyObject)
    {
        ArgumentNullException.ThrowIfNull(dependencyObject);
        if (AssociatedObject == dependencyObject)
        {
            return;
        }
        if (AssociatedObject is not null)
        {
            throw new InvalidOperationException("The behavior collection is already attached to another object.");
        }
        AssociatedObject = dependencyObject;
        Sync();
    }

    public void Detach()
    {
        foreach (var behavior in attached)
        {
            behavior.Detach();
        }
        attached.Clear();
        AssociatedObject = null;
    }

    protected override Freezable CreateInstanceCore() => new BehaviorCollection();

    private void BehaviorCollection_CollectionChanged(object? sender, NotifyCollectionChangedEventArgs e) => Sync();

    private void Sync()
    {
        foreach (var behavior in attached.Where(b => !Contains(b)).ToList())
        {
            behavior.Detach();
            attached.Remove(behavior);
        }
        if (AssociatedObject is null)
        {
            return;
        }
        // A behavior that appears twice in the collection is attached only once here. The
        // library's collection throws an InvalidOperationException when a duplicate item is added.
        foreach (var behavior in this.Where(b => !attached.Contains(b)).ToList())
        {
            behavior.Attach(AssociatedObject);
            attached.Add(behavior);
        }
    }
}
