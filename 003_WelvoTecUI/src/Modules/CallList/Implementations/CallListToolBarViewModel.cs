/*
 * View model of a call list's toolbar. It chooses which item factory builds the list and filters
 * the rows by search text. The selected factory is pushed into the current tree source whenever
 * either of them changes. The search filter is pushed into the current tree list whenever either
 * of those changes. Reset returns the toolbar to its first factory with no filter.
 */
using System.Collections.ObjectModel;
using ActiproSoftware.Windows.Data.Filtering;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using WelvoTec.UI.Modules.CallGrid.Implementations;
using WelvoTec.UI.Modules.CallList.Interfaces;
using WelvoTec.UI.Modules.CallList.Interfaces.CallGrid;

namespace WelvoTec.UI.Modules.CallList.Implementations;

internal partial class CallListToolBarViewModel(ICallListSettings settings) : CallGridToolBarViewModel, ICallListToolBarViewModel
{
    #region Construction

    /// <summary>
    /// Changing it calls OnSelectedItemFactoryChanged, which forwards it to the tree source.
    /// </summary>
    [ObservableProperty]
    private ICallListItemFactory? selectedItemFactory;

    #endregion

    #region Properties

    public ICallListSettings Settings { get; } = settings ?? throw new ArgumentNullException(nameof(settings));

    /// <summary>
    /// The owner fills this list. The first entry acts as the default selection.
    /// </summary>
    public IList<ICallListItemFactory> ItemFactories { get; } = new ObservableCollection<ICallListItemFactory>();

    #endregion

    #region Methods

    public void Reset()
    {
        // Becomes null when no factories are present.
        SelectedItemFactory = ItemFactories.FirstOrDefault();

        SearchText = string.Empty;
        // Search is called directly here, not through the command, so CanSearch is not checked.
        // With empty text it clears the filter.
        Search();
    }

    protected override void OnTreeListChanged()
    {
        base.OnTreeListChanged();

        UpdateTreeListFilter();
    }

    protected override void OnTreeSourceChanged()
    {
        base.OnTreeSourceChanged();

        // A newly attached tree source receives the current selection. Without this step it would
        // keep a null factory and produce no tree.
        UpdateTreeSourceItemFactory();
    }

    protected override void OnTreeChanged()
    {
        base.OnTreeChanged();

        // Notify search command manually since it depends on a calculated property that we don't have a notification for
        searchCommand?.NotifyCanExecuteChanged();
    }

    #endregion

    #region SelectedItemFactory

    partial void OnSelectedItemFactoryChanged(ICallListItemFactory? value)
    {
        UpdateTreeSourceItemFactory();
    }

    private void UpdateTreeSourceItemFactory()
    {
        // Only call-list tree sources accept an item factory. Other tree sources are left
        // untouched.
        if (TreeSource is ICallListTreeSource callListTreeSource)
        {
            callListTreeSource.ItemFactory = SelectedItemFactory;
        }
    }

    #endregion

    #region Search

    [ObservableProperty]
    private string searchText = string.Empty;

    [ObservableProperty]
    public partial IDataFilter? SearchFilter { get; private set; }

    partial void OnSearchFilterChanged(IDataFilter? value)
    {
        UpdateTreeListFilter();
    }

    private void UpdateTreeListFilter()
    {
        if (TreeList != null)
        {
            TreeList.Filter = SearchFilter;
        }
    }

    [RelayCommand(CanExecute = nameof(CanSearch))]
    private void Search()
    {
        // An empty search text removes filtering entirely (a null filter). Any other text becomes
        // a string filter that marks matching rows as included.
        SearchFilter = string.IsNullOrEmpty(SearchText)
            ? null
            : new CallGridStringFilter { Value = SearchText, IncludedFilterResult = DataFilterResult.Included };
    }

    /// <summary>
    /// Searching is disabled until a tree exists.
    /// </summary>
    private bool CanSearch => Tree != null;

    #endregion
}
