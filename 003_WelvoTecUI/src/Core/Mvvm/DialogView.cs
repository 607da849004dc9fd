/*
 * Base view for dialog windows, adding nothing to WindowView.
 */
namespace WelvoTec.UI.Core.Mvvm;

internal abstract class DialogView : WindowView;
