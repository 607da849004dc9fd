using System.Collections.ObjectModel;
using WelvoTec.Foundation.Session.Serialization;

namespace WelvoTec.Foundation.Session;

/// <summary>
/// Specifies session options to use when profiling one or more existing processes.
/// </summary>
/// <seealso cref="AttachToProcessSession" />
/// <seealso cref="ProfilerSession.Start()" />
public class AttachToProcessSessionOptions : AttachSessionOptions
{
    /// <summary>
    /// Gets the list of processes to profile.
    /// </summary>
    public Collection<int> ProcessIds { get; } = [];

    /// <inheritdoc />
    public override string Title => ProfilerSessionHelper.FormatSessionTitle(
        Strings.AttachToProcessSessionTitle,
        Strings.AttachToProcessProfileeTitle,
        ProcessIds.Select(id => id.ToString()));

    /// <summary>
    /// Initializes the session options.
    /// </summary>
    public AttachToProcessSessionOptions()
    {
    }

    /// <summary>
    /// Reads message.AttachOptions without its own null check; the base constructor has already
    /// thrown if it is null.
    /// </summary>
    internal AttachToProcessSessionOptions(ProfilerSessionOptionsMessage message) : base(message)
    {
        if (message.AttachOptions.AttachToProcessOptions == null)
            throw new ArgumentException("AttachToProcessOptions is null.", nameof(message));

        foreach (int id in message.AttachOptions.AttachToProcessOptions.ProcessIds)
        {
            ProcessIds.Add(id);
        }
    }

    private protected override void FillMessage(ProfilerSessionOptionsMessage message)
    {
        ArgumentNullException.ThrowIfNull(message);

        base.FillMessage(message);

        AttachToProcessSessionOptionsMessage attachToProcessMessage = new();
        attachToProcessMessage.ProcessIds.AddRange(ProcessIds);
        // This depends on base.FillMessage having set AttachOptions just above, so the order of
        // these calls matters.
        message.AttachOptions.AttachToProcessOptions = attachToProcessMessage;
    }

    /// <inheritdoc />
    public override ProfilerSession CreateSession()
    {
        return new AttachToProcessSession(this);
    }
}
