/*
 * Ties the exception grid list to its settings and display language. It wraps the given settings
 * in an observable model, and whenever the language changes it asks the string filter to run again
 * so matches follow the reformatted names.
 */
using System;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using WelvoTec.UI.Core.Common;
using WelvoTec.UI.Modules.ExceptionGrid.Interfaces;
using WelvoTec.UI.Modules.TreeList.Implementations;

namespace WelvoTec.UI.Modules.ExceptionGrid.Implementations
{
    internal class ExceptionGridViewModel : TreeListViewModel, IExceptionGridViewModel
    {
        private readonly CompositeDisposable disposables;

        public IExceptionGridSettings Settings { get; }

        public ExceptionGridViewModel(IExceptionGridSettings settings, IObservable<ProgrammingLanguage> displayProgrammingLanguage)
        {
            ArgumentNullException.ThrowIfNull(settings, nameof(settings));
            ArgumentNullException.ThrowIfNull(displayProgrammingLanguage, nameof(displayProgrammingLanguage));

            // Settings exposes the wrapper, not the object passed in; width changes still reach
            // the passed object through the wrapper.
            Settings = new ExceptionGridSettingsModel(settings);

            disposables = new CompositeDisposable
            {
                displayProgrammingLanguage.DistinctUntilChanged().Subscribe(_ =>
                {
                    (Filter as ExceptionGridStringFilter)?.Refilter();
                }),
            };
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                disposables.Dispose();
            }

            base.Dispose(disposing);
        }
    }
}
