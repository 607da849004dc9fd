/*
 * The outcome of a session operation: succeeded, failed or canceled.
 */
namespace WelvoTec.UI.Modules.Session.Interfaces;

enum SessionOperationResult
{
    Succeeded,
    Failed,
    Canceled
}
