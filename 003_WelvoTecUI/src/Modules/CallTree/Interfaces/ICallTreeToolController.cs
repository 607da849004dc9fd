/*
 * Exposes a settable IsActive switch for the call tree tool.
 */
namespace WelvoTec.UI.Modules.CallTree.Interfaces;

internal interface ICallTreeToolController
{
    bool IsActive { get; set; }
}
