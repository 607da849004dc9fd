namespace WelvoTec.UI.Modules.Timeline.Implementations.Composition.Calls;

/// <summary>
/// Provides keys for <see cref="CallItemFactory"/>.
/// </summary>
internal class CallItemKeys
{
    /// <summary>
    /// Initializes a new instance of the <see cref="CallItemKeys" /> class.
    /// </summary>
    /// <param name="key">The base key that identifies the group.</param>
    public CallItemKeys(string key)
    {
        // Group keeps the raw key, while the sub-keys are derived from it, for example
        // Combine(key, "TimeWithChildren").
        this.Group = key ?? throw new ArgumentNullException(nameof(key));

        // Property names are used as key suffixes, so renaming a property changes the key that
        // identifies its visualization.
        this.TimeWithoutChildren = new TimeItemKeys(TimelineItemKeys.Combine(key, nameof(this.TimeWithoutChildren)));
        this.TimeWithChildren = new TimeItemKeys(TimelineItemKeys.Combine(key, nameof(this.TimeWithChildren)));
        this.ExceptionThrowCount = TimelineItemKeys.Combine(key, nameof(this.ExceptionThrowCount));
    }

    /// <summary>
    /// Gets the key that identifies the group.
    /// </summary>
    public string Group { get; }

    /// <summary>
    /// Gets keys for time (without children) visualization.
    /// </summary>
    public TimeItemKeys TimeWithoutChildren { get; }

    /// <summary>
    /// Gets keys for time (with children) visualization.
    /// </summary>
    public TimeItemKeys TimeWithChildren { get; }

    /// <summary>
    /// Gets key for exception throw count visualization.
    /// </summary>
    public string ExceptionThrowCount { get; }
}
