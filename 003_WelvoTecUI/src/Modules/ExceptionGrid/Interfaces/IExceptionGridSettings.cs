/*
 * Settable widths for the name, namespace, message and throw count columns of the exception grid.
 */
namespace WelvoTec.UI.Modules.ExceptionGrid.Interfaces;

interface IExceptionGridSettings
{
    double NameColumnWidth { get; set; }
    double NamespaceColumnWidth { get; set; }
    double MessageColumnWidth { get; set; }
    double ThrowCountColumnWidth { get; set; }
}
