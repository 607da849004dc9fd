/*
 * Describes one selectable choice: a fixed value, a required title, an optional description and
 * lists of advantages and disadvantages, plus observable IsEnabled and IsSelected flags for
 * binding.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using WelvoTec.Shared;

namespace WelvoTec.UI.Core.Mvvm;

internal class Option<TValue> : ObservableObject, IOption<TValue>
{
    public Option(TValue value, string title) : this(value, title, null)
    {
    }

    /// <summary>
    /// Defaults to empty advantage and disadvantage lists.
    /// </summary>
    public Option(TValue value, string title, string? description)
        : this(value, title, description, Enumerable.Empty<string>(), Enumerable.Empty<string>())
    {
    }

    public Option(TValue value, string title, string? description, IEnumerable<string> advantages, IEnumerable<string> disadvantages)
    {
        ArgumentNullException.ThrowIfNull(advantages);
        ArgumentNullException.ThrowIfNull(disadvantages);
        Value = value;
        // Title is required and a null title throws, while description may be null.
        Title = title ?? throw new ArgumentNullException(nameof(title));
        Description = description;
        Advantages = advantages.ToReadOnlyCollection();
        Disadvantages = disadvantages.ToReadOnlyCollection();
    }

    public TValue Value { get; }
    public string Title { get; }
    public string? Description { get; }
    public IReadOnlyList<string> Advantages { get; }
    public IReadOnlyList<string> Disadvantages { get; }

    /// <summary>
    /// Options start enabled and unselected; SetProperty raises PropertyChanged only when the value
    /// actually changes.
    /// </summary>
    private bool isEnabled = true;
    public bool IsEnabled { get => isEnabled; set => SetProperty(ref isEnabled, value); }

    private bool isSelected;
    public bool IsSelected { get => isSelected; set => SetProperty(ref isSelected, value); }
}
