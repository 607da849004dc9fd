/*
 * Rebuilds session options from a message by following its nested oneof cases down to one concrete
 * session kind, then hands the whole message to that kind's constructor. Any case that the switch
 * does not name, at either level, ends in the same InvalidOperationException.
 */
namespace WelvoTec.Foundation.Session.Serialization;

internal sealed partial class ProfilerSessionOptionsMessage
{
    /// <summary>
    /// Restores the options of the session type that the message's sub-messages name.
    /// </summary>
    public ProfilerSessionOptions ToOptions()
    {
        // Attach options count only when their inner case is AttachToProcessOptions; any other
        // inner case fails the when guard and falls to the final arm. Each constructor gets this
        // whole message, not the sub-message.
        return SubTypeCase switch
        {
            SubTypeOneofCase.AttachOptions when AttachOptions.SubTypeCase == AttachSessionOptionsMessage.SubTypeOneofCase.AttachToProcessOptions
                => new AttachToProcessSessionOptions(this),
            SubTypeOneofCase.ProcessOptions => ProcessOptions.SubTypeCase switch
            {
                ProcessSessionOptionsMessage.SubTypeOneofCase.ExecutableOptions => new ExecutableSessionOptions(this),
                ProcessSessionOptionsMessage.SubTypeOneofCase.IisExpressOptions => new IISExpressSessionOptions(this),
                ProcessSessionOptionsMessage.SubTypeOneofCase.AspNetCoreOptions => new AspNetCoreSessionOptions(this),
                _ => throw UnknownSessionType(),
            },
            SubTypeOneofCase.ServiceProcessOptions => ServiceProcessOptions.SubTypeCase switch
            {
                ServiceProcessSessionOptionsMessage.SubTypeOneofCase.IisOptions => new IISSessionOptions(this),
                ServiceProcessSessionOptionsMessage.SubTypeOneofCase.ServiceOptions => new ServiceSessionOptions(this),
                _ => throw UnknownSessionType(),
            },
            SubTypeOneofCase.Iis10Options => new IIS10SessionOptions(this),
            _ => throw UnknownSessionType(),
        };
    }

    /// <summary>
    /// A new exception is built for each throw site.
    /// </summary>
    private static InvalidOperationException UnknownSessionType() => new("The session options describe no known session type.");
}
