/*
 * A controller that exposes whether the exception context tool is active.
 */
namespace WelvoTec.UI.Modules.ExceptionContext.Interfaces;

interface IExceptionContextToolController
{
    bool IsActive { get; set; }
}
