using ActiproSoftware.Windows.Controls;

namespace WelvoTec.UI.Core.Mvvm.Docking;

/// <summary>
/// Defines a ViewModel that is associated with a <see cref="Tool"/>.
/// </summary>
internal interface IToolViewModel : IDockingViewModel
{
    /// <summary>
    /// Gets or sets the default side the tool should be docked to when opened.
    /// </summary>
    Side DefaultDockSide { get; set; }
}
