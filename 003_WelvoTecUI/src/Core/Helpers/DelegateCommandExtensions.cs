/*
 * Makes a relay command re-query its can-execute state whenever a watched property path on a
 * source object changes. Observers are kept in a weak table keyed by the command, so they stay
 * alive as long as the command does, and the table itself does not keep the command alive.
 */
using System.Linq.Expressions;
using System.Runtime.CompilerServices;
using CommunityToolkit.Mvvm.Input;
using WelvoTec.UI.Core.Common;

namespace WelvoTec.UI.Core.Helpers;

internal static class DelegateCommandExtensions
{
    // Using a ConditionalWeakTable from the CommandExtensions class
    // to avoid exposing new APIs on the DelegateCommand types
    private static readonly ConditionalWeakTable<IRelayCommand, List<PropertyObserver>> propertyObservers
        = new();

    [Obsolete("Use Reactive Extensions instead and dispose subscriptions properly.")]
    public static TCommand ObservesProperty<TCommand, TSource, TProperty>(
        this TCommand command,
        TSource source,
        Expression<Func<TSource, TProperty>> propertyPath)
        where TCommand : IRelayCommand
    {
        ArgumentNullException.ThrowIfNull(command);
        ArgumentNullException.ThrowIfNull(source);
        ArgumentNullException.ThrowIfNull(propertyPath);

        var observer = PropertyObserver.Create(source, propertyPath);
        observer.ValueChanged += (s, e) => command.NotifyCanExecuteChanged();

        // GetOrCreateValue gives one list per command, so repeated calls add observers rather than
        // replace them.
        var commandPropertyObservers = propertyObservers.GetOrCreateValue(command);
        commandPropertyObservers.Add(observer);

        return command;
    }
}
