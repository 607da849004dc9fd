/*
 * Exposes the application-wide commands as Actipro composite commands that other code can bind to
 * or add child commands to. Of the thirteen, only ContactSupport and OpenLogFolder get a child
 * command registered here: one routes to the customer service and the other to the file manager.
 * Every other composite starts with no children. The customer service is used only inside the
 * registered lambda, so only the file manager service is kept in a field.
 */
using WelvoTec.UI.Core.Helpers;
using WelvoTec.UI.Core.Services.Interfaces;
using Path = System.IO.Path;
using WelvoTec.Foundation.Common;

namespace WelvoTec.UI.Core.Services.Implementations;

internal class GlobalCommands : IGlobalCommands
{
    private readonly IFileManagerService fileManagerService;

    public ActiproSoftware.Windows.Input.CompositeCommand NewSession { get; } = new ActiproSoftware.Windows.Input.CompositeCommand();

    public ActiproSoftware.Windows.Input.CompositeCommand OpenSession { get; } = new ActiproSoftware.Windows.Input.CompositeCommand();

    public ActiproSoftware.Windows.Input.CompositeCommand CloseSession { get; } = new ActiproSoftware.Windows.Input.CompositeCommand();

    public ActiproSoftware.Windows.Input.CompositeCommand SaveSession { get; } = new ActiproSoftware.Windows.Input.CompositeCommand();

    public ActiproSoftware.Windows.Input.CompositeCommand SaveSessionAs { get; } = new ActiproSoftware.Windows.Input.CompositeCommand();

    public ActiproSoftware.Windows.Input.CompositeCommand StartSession { get; } = new ActiproSoftware.Windows.Input.CompositeCommand();

    public ActiproSoftware.Windows.Input.CompositeCommand StopSession { get; } = new ActiproSoftware.Windows.Input.CompositeCommand();

    public ActiproSoftware.Windows.Input.CompositeCommand SelectAllTime { get; } = new ActiproSoftware.Windows.Input.CompositeCommand();

    public ActiproSoftware.Windows.Input.CompositeCommand ContactSupport { get; } = new ActiproSoftware.Windows.Input.CompositeCommand();

    public ActiproSoftware.Windows.Input.CompositeCommand ActivateLicense { get; } = new ActiproSoftware.Windows.Input.CompositeCommand();

    public ActiproSoftware.Windows.Input.CompositeCommand OpenLogFolder { get; } = new ActiproSoftware.Windows.Input.CompositeCommand();

    public ActiproSoftware.Windows.Input.CompositeCommand ShowAbout { get; } = new ActiproSoftware.Windows.Input.CompositeCommand();

    public ActiproSoftware.Windows.Input.CompositeCommand ExitApplication { get; } = new ActiproSoftware.Windows.Input.CompositeCommand();

    public GlobalCommands(ICustomerService customerService, IFileManagerService fileManagerService)
    {
        ArgumentNullException.ThrowIfNull(customerService);
        this.fileManagerService = fileManagerService ?? throw new ArgumentNullException(nameof(fileManagerService));

        // The lambda calls ContactSupportAsync without a token, so this command can't cancel the
        // support request.
        ContactSupport.RegisterCommand(CommandHelper.CreateCommand(() => customerService.ContactSupportAsync()));
        OpenLogFolder.RegisterCommand(CommandHelper.CreateCommand(OpenLogFolderAsync));
    }

    /// <summary>
    /// Takes the folder from the default log file path. When that path has no directory part
    /// nothing happens, and a folder that does not exist yet is reported as not found by
    /// OpenDirectoryAsync.
    /// </summary>
    private async Task OpenLogFolderAsync()
    {
        string? logFileDirectory = Path.GetDirectoryName(LoggerFactoryBuilder.DefaultLogFilePath);
        if (!string.IsNullOrEmpty(logFileDirectory))
        {
            await fileManagerService.OpenDirectoryAsync(logFileDirectory);
        }
    }
}
