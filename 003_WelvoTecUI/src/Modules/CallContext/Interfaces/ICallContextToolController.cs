/*
 * Exposes a single settable IsActive switch for the call context tool.
 */
namespace WelvoTec.UI.Modules.CallContext.Interfaces;

internal interface ICallContextToolController
{
    bool IsActive { get; set; }
}
