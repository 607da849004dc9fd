using WelvoTec.Foundation.Protobuf;
using WelvoTec.Foundation.Session.Serialization;

namespace WelvoTec.Foundation.Session;

/// <summary>
/// Specifies session options to use when profiling one or more applications by attaching to one or more existing processes.
/// </summary>
public abstract class AttachSessionOptions : ProfilerSessionOptions
{
    /// <summary>
    /// Initializes the session options.
    /// </summary>
    protected AttachSessionOptions()
    {
        // Sampling is the default because AttachSession rejects any other profiling mode.
        ProfilingMode = ProfilingMode.Sampling;
        AttachTimeout = TimeSpan.FromSeconds(30);
    }

    /// <summary>
    /// Initializes the session options from a message.
    /// </summary>
    /// <param name="message">The message to read the options from.</param>
    private protected AttachSessionOptions(ProfilerSessionOptionsMessage message) : base(message)
    {
        // The message must carry AttachOptions; both this constructor and the subclass
        // constructors read from it.
        if (message.AttachOptions == null)
            throw new ArgumentException("AttachOptions is null.", nameof(message));

        AttachSessionOptionsMessage attachMessage = message.AttachOptions;
        // A missing duration means an infinite attach timeout.
        AttachTimeout = attachMessage.AttachTimeout?.ToTimeSpan();
    }

    /// <summary>
    /// Gets or sets the timeout value that specifies how long to wait for the profilee to attach to the profiler host.
    /// </summary>
    /// <value>
    /// A value that specifies the maximum time to wait for the profilee to attach to the profiler host.
    /// The default value is 30 seconds.
    /// <see langword="null" /> indicates an infinite timeout.
    /// </value>
    public TimeSpan? AttachTimeout { get; set; }

    /// <summary>
    /// Subclasses must call the base first, because this creates the AttachOptions message that
    /// they add to.
    /// </summary>
    private protected override void FillMessage(ProfilerSessionOptionsMessage message)
    {
        ArgumentNullException.ThrowIfNull(message);

        base.FillMessage(message);

        AttachSessionOptionsMessage attachMessage = new()
        {
            AttachTimeout = AttachTimeout.ToDuration()
        };
            
        message.AttachOptions = attachMessage;
    }
}
