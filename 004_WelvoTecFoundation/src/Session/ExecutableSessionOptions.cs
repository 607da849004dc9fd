using WelvoTec.Foundation.Common;
using WelvoTec.Foundation.Protobuf;
using WelvoTec.Foundation.Session.Serialization;

namespace WelvoTec.Foundation.Session;

/// <summary>
/// Represents all configuration settings for <see cref="ExecutableSession"/>.
/// </summary>
public class ExecutableSessionOptions : ProcessSessionOptions
{
    public ExecutableSessionOptions() { }

    internal ExecutableSessionOptions(ProfilerSessionOptionsMessage message) : base(message)
    {
        // Rejects a message with no executable section, which means it is not of this session
        // type.
        if (message.ProcessOptions.ExecutableOptions is null)
        {
            throw new ArgumentException($"{nameof(ProfilerSessionOptionsMessage.ProcessOptions.ExecutableOptions)} is null.", nameof(message));
        }

        var executableOptions = message.ProcessOptions.ExecutableOptions;
        // Empty protobuf strings become null, so an empty path later makes CreateSession throw.
        ExecutablePath = ProtobufHelper.EmptyStringToNull(executableOptions.ExecutablePath);
        Arguments = ProtobufHelper.EmptyStringToNull(executableOptions.Arguments);
        WorkingDirectory = ProtobufHelper.EmptyStringToNull(executableOptions.WorkingDirectory);
    }

    /// <summary>
    /// Gets or sets the full file name of the executable whose output shall be profiled.
    /// </summary>
    public string? ExecutablePath { get; set; }

    /// <summary>
    /// Gets or sets the command line arguments for the session process start.
    /// </summary>
    public string? Arguments { get; set; }

    /// <summary>
    /// Gets or sets the working directory for the session process start.
    /// </summary>
    public string? WorkingDirectory { get; set; }

    /// <inheritdoc />
    public override string? Title
    {
        get
        {
            try
            {
                string? fileName = Path.GetFileName(ExecutablePath);
                // Title is null when no file name can be taken from the path. Errors are swallowed
                // so that the getter never throws.
                return string.IsNullOrEmpty(fileName) ? null : string.Format(Strings.ExecutableSessionTitle, fileName);
            }
            catch
            {
                return null;
            }
        }
    }

    private protected override void FillMessage(ProfilerSessionOptionsMessage message)
    {
        ArgumentNullException.ThrowIfNull(message);

        base.FillMessage(message);

        // Nulls are written as empty strings because protobuf string fields cannot hold null.
        message.ProcessOptions.ExecutableOptions = new ExecutableSessionOptionsMessage
        {
            ExecutablePath = ExecutablePath ?? string.Empty,
            Arguments = Arguments ?? string.Empty,
            WorkingDirectory = WorkingDirectory ?? string.Empty
        };
    }

    /// <inheritdoc />
    /// <exception cref="ArgumentException"><see cref="ExecutablePath"/> is <see langword="null"/>.</exception>
    public override ProfilerSession CreateSession()
    {
        return new ExecutableSession(this);
    }
}
