namespace WelvoTec.UI.Core.Mvvm;

/// <summary>
/// Defines a view that can be selected by the user.
/// </summary>
internal interface ISelectable
{
    /// <summary>
    /// Gets or sets whether the item is currently selected.
    /// </summary>
    bool IsSelected { get; set; }
}
