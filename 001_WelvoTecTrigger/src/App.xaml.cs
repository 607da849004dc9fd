/*
 * On WPF startup, runs the command-line program and shuts down with its returned exit code.
 */
using System.Windows;

namespace WelvoTec.Trigger;

public partial class App : Application
{
    protected override async void OnStartup(StartupEventArgs e)
    {
        base.OnStartup(e);

        var exitCode = await new Program().RunAsync(e.Args);

        Shutdown(exitCode);
    }
}
