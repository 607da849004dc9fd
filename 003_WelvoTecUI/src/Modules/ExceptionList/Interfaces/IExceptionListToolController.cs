/*
 * A controller that exposes whether the exception list tool is active.
 */
namespace WelvoTec.UI.Modules.ExceptionList.Interfaces;

interface IExceptionListToolController
{
    bool IsActive { get; set; }
}
