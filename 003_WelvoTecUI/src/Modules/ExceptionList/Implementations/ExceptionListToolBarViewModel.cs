/*
 * Turns toolbar search text into a filter on the attached tree list. Editing SearchText alone
 * filters nothing until the Search command builds or clears SearchFilter. The filter is pushed to
 * the list when it changes or when another list is attached, and Search is enabled only while a
 * tree exists.
 */
using ActiproSoftware.Windows.Data.Filtering;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using WelvoTec.UI.Modules.ExceptionGrid.Implementations;
using WelvoTec.UI.Modules.ExceptionList.Interfaces;

namespace WelvoTec.UI.Modules.ExceptionList.Implementations
{
    internal partial class ExceptionListToolBarViewModel : ExceptionGridToolBarViewModel, IExceptionListToolBarViewModel
    {
        public ExceptionListToolBarViewModel(IExceptionListSettings settings)
        {
            Settings = settings ?? throw new ArgumentNullException(nameof(settings));
        }

        public IExceptionListSettings Settings { get; }

        /// <summary>
        /// Clearing the text and running Search sets SearchFilter to null, which removes any filter
        /// from the tree list.
        /// </summary>
        public void Reset()
        {
            SearchText = string.Empty;
            Search();
        }

        protected override void OnTreeListChanged()
        {
            base.OnTreeListChanged();

            UpdateTreeListFilter();
        }

        protected override void OnTreeChanged()
        {
            base.OnTreeChanged();

            // CanSearch reads Tree, so the command's enabled state must be re-evaluated whenever
            // the tree changes.
            searchCommand?.NotifyCanExecuteChanged();
        }

        [ObservableProperty]
        string searchText = string.Empty;
        [ObservableProperty]
        public partial IDataFilter? SearchFilter { get; private set; }

        void UpdateTreeListFilter()
        {
            if (TreeList is not null)
                TreeList.Filter = SearchFilter;
        }

        [RelayCommand(CanExecute = nameof(CanSearch))]

        void Search() =>
            SearchFilter = !string.IsNullOrEmpty(SearchText) ? new ExceptionGridStringFilter() { Value = SearchText, IncludedFilterResult = DataFilterResult.True } : null;

        bool CanSearch => Tree is not null;

        partial void OnSearchFilterChanged(IDataFilter? value)
        {
            UpdateTreeListFilter();
        }
    }
}
