/*
 * Finds a module's path from its recorded path and module version id.
 */
namespace WelvoTec.Foundation.Session;

interface IModuleLocator
{
    string LocateModule(string originalModulePath, Guid moduleVersionId);
}
