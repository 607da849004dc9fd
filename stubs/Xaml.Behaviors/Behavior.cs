// Stand-in for Microsoft.Xaml.Behaviors.Wpf's Behavior: an object attached to one element, told
// when it is attached and detached.
using System.Windows;
using System.Windows.Media.Animation;

namespace Microsoft.Xaml.Behaviors;

public abstract class Behavior : Animatable
{
    private DependencyObject? associatedObject;

    protected Behavior(Type associatedType)
    {
        AssociatedType = associatedType ?? throw new ArgumentNullException(nameof(associatedType));
    }

    protected Type AssociatedType { get; }

    protected DependencyObject? AssociatedObject
    {
        get
        {
            ReadPreamble();
            return associatedObject;
        }
    }

    public void Attach(DependencyObject dependencyObject)
    {
        // Null throws here. The library's Behavior does no null check: null is ignored when
        // nothing is attached, and otherwise it fails as a second attachment.
        ArgumentNullException.ThrowIfNull(dependencyObject);
        if (dependencyObject == associatedObject)
        {
            return;
        }
        if (associatedObject is not null)
        {
            throw new InvalidOperationException("The behavior is already attached to another object.");
        }
        if (!AssociatedType.IsInstanceOfType(dependencyObject))
        {
            throw new InvalidOperationException($"The behavior can only be attached to a {AssociatedType.Name}.");
        }
        WritePreamble();
        associatedObject = dependencyObject;
        WritePostscript();
        OnAttached();
    }

    public void Detach()
    {
        if (associatedObject is null)
        {
            return;
        }
        OnDetaching();
        WritePreamble();
        associatedObject = null;
        WritePostscript();
    }

    protected virtual void OnAttached()
    {
    }

    protected virtual void OnDetaching()
    {
    }

    protected override Freezable CreateInstanceCore() => (Freezable)Activator.CreateInstance(GetType())!;
}
