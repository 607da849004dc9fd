/*
 * Turns typed text and submissions into SearchCommand calls and recent-item updates through Rx
 * pipelines built in the constructor. Typed text waits AutoSearchDelay before searching, while
 * submissions search at once. A second pipeline adds each searched text to the ItemsSource list
 * once it has stayed unchanged for AddRecentDelay or focus leaves. The control is enabled only
 * while SearchCommand can execute.
 */
using ActiproSoftware.Windows.Controls.Editors;
using WelvoTec.UI.Core.Helpers;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reactive;
using System.Reactive.Linq;
using System.Windows;
using System.Windows.Input;

namespace WelvoTec.UI.Core.Controls;

/// <summary>
/// Represents a combination of <see cref="AutoCompleteBox"/>, search indicator, clear button and recent items.
/// </summary>
internal class SearchBox : AutoCompleteBox
{
    static SearchBox()
    {
        DefaultStyleKeyProperty.OverrideMetadata(typeof(SearchBox), new FrameworkPropertyMetadata(typeof(SearchBox)));
        HasClearButtonProperty.OverrideMetadata(typeof(SearchBox), new FrameworkPropertyMetadata(true));
        // A typed-character threshold of int.MaxValue can't be reached, so the length of the text
        // alone never opens the popup.
        MinCharacterCountToOpenPopupProperty.OverrideMetadata(typeof(SearchBox), new FrameworkPropertyMetadata(int.MaxValue));
    }

    public SearchBox()
    {
        // Text changes are dropped while AutoSearch is false; only those whose reason is Text are
        // marked as automatic, so the later filter can check AutoSearch again for them.
        var textChangedObs = Observable
            .FromEventPattern<AutoCompleteBoxEventArgs>(h => TextChanged += h, h => TextChanged -= h)
            .Where(e => AutoSearch)
            .Select(e => new
            {
                IsDelayed = true,
                IsAutoSearch = e.EventArgs.Reason == AutoCompleteBoxChangeReason.Text,
                e.EventArgs
            });

        // Submits with reason Chosen are ignored; the rest search at once and never count as
        // automatic searches.
        var submittedObs = Observable
            .FromEventPattern<AutoCompleteBoxEventArgs>(h => Submitted += h, h => Submitted -= h)
            .Where(e => e.EventArgs.Reason != AutoCompleteBoxChangeReason.Chosen)
            .Select(e => new
            {
                IsDelayed = false,
                IsAutoSearch = false,
                e.EventArgs
            });

        // Throttle with a per-item window: a delayed item waits AutoSearchDelay milliseconds and
        // is dropped if another item arrives first, while a submit passes straight through. Typing
        // a, ab, abc 200 ms apart with the default 700 gives one search for abc 700 ms after the
        // last key. The Where drops typed text if AutoSearch was switched off during the wait.
        var searchObs = Observable
            .Merge(textChangedObs, submittedObs)
            .Throttle(s => s.IsDelayed ? Timer(AutoSearchDelay) : Observable.Return(Unit.Default))
            .Where(s => !s.IsAutoSearch || AutoSearch);
        searchObs.Subscribe(s => Search(s.EventArgs.Text));

        var lostKeyboardFocus = Observable
            .FromEventPattern<KeyboardFocusChangedEventHandler, KeyboardFocusChangedEventArgs>(h => LostKeyboardFocus += h, h => LostKeyboardFocus -= h)
            .Select(e => Unit.Default);

        // Subscribing to searchObs again builds a second, independent pipeline with its own
        // handlers and throttle. A typed search made while focus is inside is added after
        // AddRecentDelay quiet milliseconds or at the first focus loss, whichever comes first, and
        // a newer search in that window replaces it. Submits are added at once.
        searchObs
            .Throttle(s => s.IsDelayed && IsKeyboardFocusWithin ? Timer(AddRecentDelay).Merge(lostKeyboardFocus).Take(1) : Observable.Return(Unit.Default))
            .Subscribe(s => AddRecent(s.EventArgs.Text));
    }

    private static IObservable<Unit> Timer(int milliseconds)
    {
        // Zero, the only non-positive value the validation allows, means no wait: Return emits at
        // once.
        if (milliseconds <= 0)
        {
            return Observable.Return(Unit.Default);
        }

        return Observable.Timer(TimeSpan.FromMilliseconds(milliseconds), ObservableHelper.CreateCurrentContextScheduler()).Select(v => Unit.Default);
    }

    private void Search(string text)
    {
        // The command is read once, so CanExecute and Execute run on the same instance, with the
        // search text as the parameter.
        var command = SearchCommand;
        if (command is not null && command.CanExecute(text))
        {
            command.Execute(text);
        }
    }

    private void AddRecent(string text)
    {
        // Recent items are kept only when ItemsSource is a string list, and blank text is never
        // added.
        if (ItemsSource is IList<string> recent && !string.IsNullOrWhiteSpace(text))
        {
            recent.AddRecent(text, MaximumRecentCount);
        }
    }

    /// <summary>
    /// Gets or sets the <see cref="ICommand"/> that is invoked when search is performed.
    /// </summary>
    public ICommand SearchCommand
    {
        get => (ICommand)GetValue(SearchCommandProperty);
        set => SetValue(SearchCommandProperty, value);
    }

    public static readonly DependencyProperty SearchCommandProperty = DependencyProperty.Register(
        nameof(SearchCommand), typeof(ICommand), typeof(SearchBox), new PropertyMetadata(null, OnSearchCommandChanged));

    private static void OnSearchCommandChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
    {
        ((SearchBox)d).OnSearchCommandChanged(e.OldValue as ICommand, e.NewValue as ICommand);
    }

    private void OnSearchCommandChanged(ICommand? oldCommand, ICommand? newCommand)
    {
        // The weak event manager keeps the command from holding this control alive. The old
        // command is unsubscribed first, so it no longer updates canSearch.
        if (oldCommand != null)
        {
            CanExecuteChangedEventManager.RemoveHandler(oldCommand, OnSearchCommandCanExecuteChanged);
        }

        if (newCommand != null)
        {
            CanExecuteChangedEventManager.AddHandler(newCommand, OnSearchCommandCanExecuteChanged);
        }

        UpdateCanSearch();
    }

    private void OnSearchCommandCanExecuteChanged(object? sender, EventArgs e)
    {
        UpdateCanSearch();
    }

    private void UpdateCanSearch()
    {
        // CanExecute is asked with a null parameter, and a missing command gives false. Coercing
        // IsEnabled makes WPF read IsEnabledCore again.
        canSearch = SearchCommand?.CanExecute(null) ?? false;
        CoerceValue(IsEnabledProperty);
    }

    /// <summary>
    /// Starts false, so the control stays disabled until a command that can execute is assigned.
    /// </summary>
    private bool canSearch = false;

    protected override bool IsEnabledCore => base.IsEnabledCore && canSearch;

    /// <summary>
    /// Gets or sets whether <see cref="SearchCommand"/> should be automatically issued while search text is being entered.
    /// </summary>
    public bool AutoSearch
    {
        get => (bool)GetValue(AutoSearchProperty);
        set => SetValue(AutoSearchProperty, value);
    }

    /// <summary>
    /// Gets or sets the amount of time in milliseconds to wait before <see cref="SearchCommand"/> is issued.
    /// </summary>
    public int AutoSearchDelay
    {
        get => (int)GetValue(AutoSearchDelayProperty);
        set => SetValue(AutoSearchDelayProperty, value);
    }

    /// <summary>
    /// Gets or sets the amount of time in milliseconds to wait of stable text (that didn't not change due to automatic search) before adding it to recent items.
    /// </summary>
    public int AddRecentDelay
    {
        get => (int)GetValue(AddRecentDelayProperty);
        set => SetValue(AddRecentDelayProperty, value);
    }

    /// <summary>
    /// Gets or sets the maximum number of recent items to store.
    /// </summary>
    public int MaximumRecentCount
    {
        get => (int)GetValue(MaximumRecentCountProperty);
        set => SetValue(MaximumRecentCountProperty, value);
    }

    public static readonly DependencyProperty AutoSearchProperty = DependencyProperty.Register(
        nameof(AutoSearch), typeof(bool), typeof(SearchBox), new PropertyMetadata(true));

    public static readonly DependencyProperty AutoSearchDelayProperty = DependencyProperty.Register(
        nameof(AutoSearchDelay), typeof(int), typeof(SearchBox), new PropertyMetadata(700), ValidateNonNegativeInt32);

    public static readonly DependencyProperty AddRecentDelayProperty = DependencyProperty.Register(
        nameof(AddRecentDelay), typeof(int), typeof(SearchBox), new PropertyMetadata(3000), ValidateNonNegativeInt32);

    public static readonly DependencyProperty MaximumRecentCountProperty = DependencyProperty.Register(
        nameof(MaximumRecentCount), typeof(int), typeof(SearchBox), new PropertyMetadata(20), ValidateNonNegativeInt32);

    /// <summary>
    /// A negative value fails this check, and WPF rejects the assignment with an exception.
    /// </summary>
    private static bool ValidateNonNegativeInt32(object value) => (int)value >= 0;
}
