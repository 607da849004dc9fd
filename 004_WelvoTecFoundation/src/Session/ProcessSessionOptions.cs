using WelvoTec.Foundation.Session.Serialization;

namespace WelvoTec.Foundation.Session;

/// <summary>
/// Base class for options of process sessions.
/// </summary>
public abstract class ProcessSessionOptions : ProfilerSessionOptions
{
    /// <summary>
    /// Initializes a new instance of the <see cref="ProcessSessionOptions"/> class.
    /// </summary>
    protected ProcessSessionOptions()
    {
    }

    /// <summary>
    /// Fills the environment dictionary from a serialized message; throws if the message has no
    /// process section.
    /// </summary>
    private protected ProcessSessionOptions(ProfilerSessionOptionsMessage message)
        : base(message)
    {
        if (message.ProcessOptions == null)
        {
            throw new ArgumentException($"{nameof(message.ProcessOptions)} is null.", nameof(message));
        }

        foreach (var pair in message.ProcessOptions.EnvironmentVariables)
        {
            // Add throws on a duplicate key; a protobuf map cannot hold duplicates, so this does
            // not fail here.
            EnvironmentVariables.Add(pair.Key, pair.Value);
        }
    }

    /// <summary>
    /// Gets environment variables that should be passed to started processes.
    /// </summary>
    public IDictionary<string, string> EnvironmentVariables { get; } = new Dictionary<string, string>();

    private protected override void FillMessage(ProfilerSessionOptionsMessage message)
    {
        ArgumentNullException.ThrowIfNull(message, nameof(message));

        base.FillMessage(message);

        var processMessage = new ProcessSessionOptionsMessage();
        // Written as its own sub-message so the constructor above can read it back.
        processMessage.EnvironmentVariables.Add(EnvironmentVariables);
        message.ProcessOptions = processMessage;
    }
}
