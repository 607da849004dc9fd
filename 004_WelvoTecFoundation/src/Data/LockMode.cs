/*
 * Read or write locking chosen when a transaction begins on a connection.
 */
namespace WelvoTec.Foundation.Data;

public enum LockMode
{
    Read,
    Write
}
