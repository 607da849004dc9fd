using System.Collections.Generic;

namespace WelvoTec.UI.Core.Mvvm;

/// <summary>
/// Represents a selectable option in the UI with additional metadata for
/// display and user guidance.
/// </summary>
/// <typeparam name="TValue">
/// The underlying value type of the option.
/// </typeparam>
internal interface IOption<TValue> : ISelectable
{
    /// <summary>
    /// Gets the underlying value represented by this option.
    /// </summary>
    TValue Value { get; }

    /// <summary>
    /// Gets the display title of the option.
    /// </summary>
    string Title { get; }

    /// <summary>
    /// Gets a brief description explaining the purpose or meaning of the option.
    /// </summary>
    string Description { get; }

    /// <summary>
    /// Gets a collection of advantages or benefits associated with selecting this option.
    /// </summary>
    IReadOnlyList<string> Advantages { get; }

    /// <summary>
    /// Gets a collection of disadvantages or limitations associated with selecting this option.
    /// </summary>
    IReadOnlyList<string> Disadvantages { get; }

    /// <summary>
    /// Gets or sets a value indicating whether the option is enabled
    /// and can be selected by the user.
    /// </summary>
    bool IsEnabled { get; set; }
}
