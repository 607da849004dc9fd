/*
 * Shared command instances whose CanExecute always returns false and whose execute does nothing,
 * for bindings where no action applies; the generic class gives one pair per parameter type.
 */
using CommunityToolkit.Mvvm.Input;

namespace WelvoTec.UI.Core.Helpers;

internal static class RelayCommands
{
    public static IRelayCommand Disabled { get; } = new RelayCommand(() => { }, () => false);

    public static IAsyncRelayCommand DisabledAsync { get; } = new AsyncRelayCommand(() => Task.CompletedTask, () => false);
}

internal static class RelayCommands<T>
{
    public static IRelayCommand<T> Disabled { get; } = new RelayCommand<T>(_ => { }, _ => false);

    public static IAsyncRelayCommand<T> DisabledAsync { get; } = new AsyncRelayCommand<T>(_ => Task.CompletedTask, _ => false);
}
