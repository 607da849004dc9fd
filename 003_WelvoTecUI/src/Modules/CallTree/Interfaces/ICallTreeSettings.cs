/*
 * Stores whether stack highlighting is turned on in the call tree.
 */
namespace WelvoTec.UI.Modules.CallTree.Interfaces;

internal interface ICallTreeSettings
{
    bool IsStackHighlightingEnabled { get; set; }
}
