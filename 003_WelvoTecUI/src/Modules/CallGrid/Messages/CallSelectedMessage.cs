using WelvoTec.UI.Modules.CallGrid.Interfaces;

namespace WelvoTec.UI.Modules.CallGrid.Messages;

/// <summary>
/// Used to report a <see cref="ICallGridView" /> selection change.
/// </summary>
/// <param name="Item">The item selected inside the <see cref="ICallGridView" />, or null.</param>
internal record CallSelectedMessage(ICallGridItem? Item);
