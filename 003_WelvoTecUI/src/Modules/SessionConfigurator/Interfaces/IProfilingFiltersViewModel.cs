/*
 * A dialog view model that edits profiling filters as a single text string, filled by LoadFilters,
 * with OK and cancel commands and a Result array.
 */
using System.Collections.Generic;
using System.Windows.Input;
using WelvoTec.Foundation.Session.Filtering;
using WelvoTec.UI.Core.Mvvm;

namespace WelvoTec.UI.Modules.SessionConfigurator.Interfaces;

interface IProfilingFiltersViewModel : IDialogViewModel
{
    string Filters { get; set; }

    ICommand OkCommand { get; }
    ICommand CancelCommand { get; }

    ProfilingFilter[] Result { get; }

    void LoadFilters(IEnumerable<ProfilingFilter> filters);
}
