/*
 * Settings for the ribbon layout string and the width and height of the thread filter popup.
 */
namespace WelvoTec.UI.Modules.Ribbon.Interfaces;

interface IRibbonSettings
{
    string? RibbonLayout { get; set; }
    double ThreadFilterPopupWidth { get; set; }
    double ThreadFilterPopupHeight { get; set; }
}
