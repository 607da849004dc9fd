using System.Windows.Controls;

namespace WelvoTec.UI.Core.Mvvm;

/// <summary>
/// Base type for all views.
/// </summary>
internal abstract class View : UserControl;
