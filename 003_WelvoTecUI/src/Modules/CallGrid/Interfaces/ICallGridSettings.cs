/*
 * Holds settable widths, as doubles, for the five call grid columns.
 */
namespace WelvoTec.UI.Modules.CallGrid.Interfaces;

internal interface ICallGridSettings
{
    double NameColumnWidth { get; set; }

    double NamespaceColumnWidth { get; set; }

    double TimeWithoutChildrenColumnWidth { get; set; }

    double TimeWithChildrenColumnWidth { get; set; }

    double HitCountColumnWidth { get; set; }
}
