/*
 * Categories a blocking call is classified under; Unknown is last, value 4.
 */
namespace WelvoTec.Foundation.Data.Calls;

public enum BlockingReason
{
    Synchronization,
    Sleep,
    InputOutput,
    WindowMessage,
    Unknown
}
