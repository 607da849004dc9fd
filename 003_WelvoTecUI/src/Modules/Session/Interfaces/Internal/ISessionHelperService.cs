/*
 * Supplies the temporary database directory and checks whether the disk for a given directory is
 * full.
 */
namespace WelvoTec.UI.Modules.Session.Interfaces.Internal;

interface ISessionHelperService
{
    string GetTemporaryDatabaseDirectory();

    bool IsDiskFull(string directory);
}
