/*
 * Observable base view model whose Dispose disposes every resource registered in Disposables.
 */
using System.Reactive.Disposables;
using CommunityToolkit.Mvvm.ComponentModel;

namespace WelvoTec.UI.Core.Mvvm;

internal abstract class ViewModel : ObservableObject, IViewModel
{
    private CompositeDisposable? disposables;

    /// <summary>
    /// Created lazily; disposal does nothing if nothing was ever registered.
    /// </summary>
    public ICollection<IDisposable> Disposables => disposables ??= [];

    public void Dispose()
    {
        Dispose(true);
        GC.SuppressFinalize(this);
    }

    protected virtual void Dispose(bool disposing)
    {
        if (disposing)
            disposables?.Dispose();
    }
}
