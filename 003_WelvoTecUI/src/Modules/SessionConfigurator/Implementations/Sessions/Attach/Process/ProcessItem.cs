using System.Windows.Media;
using System.ComponentModel;
using CommunityToolkit.Mvvm.ComponentModel;
using WelvoTec.Shared;
using WelvoTec.UI.Modules.SessionConfigurator.Interfaces.Sessions.Attach.Process;
using System.Collections.Generic;

namespace WelvoTec.UI.Modules.SessionConfigurator.Implementations.Sessions.Attach.Process;

/// <summary>
/// Represents an item displaying process.
/// </summary>
/// <param name="name">
/// The name of the item.
/// </param>
/// <param name="processId">
/// The unique ID of the item.
/// </param>
/// <param name="executableFileName">
/// The optional name of the executable file corresponding to the item.
/// </param>
/// <param name="description">
/// The optional description of the item.
/// </param>
/// <param name="icon">
/// The optional icon corresponding to the item.
/// </param>
/// <param name="is64Bit">
/// A value indicating whether the code of the item is compiled to a 64-bit process. -<see langword="null"/>
/// if the type of the code is unknown.
/// </param>
/// <param name="items">
/// The child items of the item.
/// </param>
/// <exception cref="ArgumentNullException">
/// <paramref name="name"/> is <see langword="null"/>.
/// </exception>
internal class ProcessItem(string name, int? processId = default, string? executableFileName = default, string? description = default, ImageSource? icon = default, bool? is64Bit = default, IEnumerable<IProcessItem>? items = default) : ObservableObject, IProcessItem
{
    #region Public Fields

    /// <inheritdoc/>
    public string Name { get; } = name ?? throw new ArgumentNullException(nameof(name));

    /// <inheritdoc/>
    public int? ProcessId { get; } = processId;

    /// <inheritdoc/>
    public string? ExecutableFileName { get; } = executableFileName;

    /// <inheritdoc/>
    public string? Description { get; } = description;

    /// <inheritdoc/>
    public ImageSource? Icon { get; } = icon;

    /// <inheritdoc/>
    public bool? Is64Bit { get; } = is64Bit;

    /// <inheritdoc/>
    public IReadOnlyList<IProcessItem> Items { get; } = (items ?? Enumerable.Empty<IProcessItem>()).ToReadOnlyCollection<IProcessItem>();

    #endregion

    #region Private Fields

    /// <summary>
    /// The value of <see cref="IsExpanded"/>.
    /// </summary>
    private bool isExpanded;

    /// <summary>
    /// The value of <see cref="IsSelected"/>.
    /// </summary>
    private bool isSelected;

    #endregion

    #region Public Properties

    /// <inheritdoc/>
    public bool IsExpanded
    {
        get { return (isExpanded); }
        set { SetProperty(ref isExpanded, value); }
    }

    /// <inheritdoc/>
    public bool IsSelected
    {
        get { return (isSelected); }
        set { SetProperty(ref isSelected, value); }
    }

    /// <inheritdoc/>
    public string? Type
    {
        get
        {
            // An unknown bitness gives a null Type, so the column shows blank rather than a
            // guessed value.
            if (Is64Bit == null)
            {
                return (null);
            }
            // False means 32-bit; only true gives the 64-bit label.
            if (!Is64Bit.Value)
            {
                return (Strings._32Bit);
            }
            return (Strings._64Bit);
        }
    }

    #endregion
}
