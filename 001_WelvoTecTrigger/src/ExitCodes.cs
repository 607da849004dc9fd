/*
 * Holds process exit code values; zero means the run succeeded.
 */
namespace WelvoTec.Trigger;

static class ExitCodes
{
    public const int Success = 0;
}
