/*
 * Exposes a settable IsActive switch for the call list tool.
 */
namespace WelvoTec.UI.Modules.CallList.Interfaces;

internal interface ICallListToolController
{
    bool IsActive { get; set; }
}
