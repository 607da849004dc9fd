/*
 * Holds the thread selector's search box state. Typed text becomes the searched text only when the
 * Search command runs, and that command can run only while the session has a database. From
 * construction until disposal the model listens to the session's Database property, so the
 * command's enabled state follows it.
 */
using System.CodeDom.Compiler;
using System.ComponentModel;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using WelvoTec.UI.Core.Collections;
using WelvoTec.UI.Core.Helpers;
using WelvoTec.UI.Core.Mvvm;
using WelvoTec.UI.Modules.ThreadSelector.Interfaces;
using WelvoTec.UI.Modules.Session.Interfaces;

namespace WelvoTec.UI.Modules.ThreadSelector.Implementations;

internal partial class ThreadSelectorSearchModel : ViewModel, IThreadSelectorSearchModel
{
    private readonly IThreadSelectorSettings selectorSettings;
    private readonly ISessionService sessionService;
    /// <summary>
    /// Set once the handler is removed, so a second Dispose call does not try to remove it again.
    /// </summary>
    private bool disposed;

    public ThreadSelectorSearchModel(IThreadSelectorSettings selectorSettings, ISessionService sessionService)
    {
        ArgumentNullException.ThrowIfNull(selectorSettings);
        ArgumentNullException.ThrowIfNull(sessionService);

        this.selectorSettings = selectorSettings;
        this.sessionService = sessionService;
        
        this.sessionService.AddPropertyChangedHandler(
            s => s.Database, OnDatabaseChanged);
    }

    protected override void Dispose(bool disposing)
    {
        if (!disposed && disposing)
        {
            this.sessionService.RemovePropertyChangedHandler(
                s => s.Database, OnDatabaseChanged);

            disposed = true;
        }

        base.Dispose(disposing);
    }

    private void OnDatabaseChanged(object? sender, PropertyChangedEventArgs e)
    {
        // The generated command field stays null until SearchCommand is first read, hence the
        // null-conditional call.
        this.searchCommand?.NotifyCanExecuteChanged();
    }

    public IBindableList<string> RecentSearchTexts => this.selectorSettings.RecentSearchTexts;
    
    [ObservableProperty]
    public partial string? EnteredText { get; set; }

    [ObservableProperty]
    public partial string? SearchedText { get; private set; }

    [RelayCommand(CanExecute = nameof(CanSearch))]
    private void OnSearch()
    {
        this.SearchedText = this.EnteredText;
    }

    private bool CanSearch()
    {
        return this.sessionService.Database is not null;
    }

    /// <summary>
    /// Clears both texts, so the searched text stays empty until new text is entered and Search
    /// runs again.
    /// </summary>
    public void Clear()
    {
        EnteredText = null;
        SearchedText = null;
    }
}
