using WelvoTec.Foundation.Common;
using WelvoTec.Foundation.Protobuf;
using WelvoTec.Foundation.Session.Serialization;

namespace WelvoTec.Foundation.Session;

/// <summary>
/// Represents all configuration settings for `AspNetCoreSession`.
/// </summary>
public class AspNetCoreSessionOptions : ProcessSessionOptions
{
    public AspNetCoreSessionOptions() { }

    internal AspNetCoreSessionOptions(ProfilerSessionOptionsMessage message)
        : base(message)
    {
        // Rejects a message with no ASP.NET Core section, which means it is not of this session
        // type.
        if (message.ProcessOptions.AspNetCoreOptions is null)
        {
            throw new ArgumentException($"{nameof(ProfilerSessionOptionsMessage.ProcessOptions.AspNetCoreOptions)} is null.", nameof(message));
        }

        AspNetCoreSessionOptionsMessage aspNetCoreOptions = message.ProcessOptions.AspNetCoreOptions;
        // In protobuf an empty string stands for absent, so empty values are mapped back to null
        // here. FillMessage maps them the other way.
        ExecutablePath = ProtobufHelper.EmptyStringToNull(aspNetCoreOptions.ExecutablePath);
        Arguments = ProtobufHelper.EmptyStringToNull(aspNetCoreOptions.Arguments);
        WorkingDirectory = ProtobufHelper.EmptyStringToNull(aspNetCoreOptions.WorkingDirectory);
        Environment = ProtobufHelper.EmptyStringToNull(aspNetCoreOptions.Environment);
        ApplicationUrls = ProtobufHelper.EmptyStringToNull(aspNetCoreOptions.ApplicationUrls);
        BrowserUrl = ProtobufHelper.EmptyStringToNull(aspNetCoreOptions.BrowserUrl);
        CanonicalBrowserName = ProtobufHelper.EmptyStringToNull(aspNetCoreOptions.CanonicalBrowserName);
    }

    /// <summary>
    /// Gets or sets the full file name of the executable to profile.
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

    /// <summary>
    /// Gets or sets the ASP.NET Core environment of the profiled application.
    /// </summary>
    public string? Environment { get; set; }

    /// <summary>
    /// Gets or sets a semicolon-separated list of HTTP URLs the application is expected to listen on.
    /// </summary>
    public string? ApplicationUrls { get; set; }

    /// <summary>
    /// Gets or sets an optional URL to browse after the app has started. Can be an absolute or relative URL.
    /// </summary>
    public string? BrowserUrl { get; set; }

    /// <summary>
    /// Gets or sets the canonical name of the web browser to use for showing the session output and navigation.
    /// </summary>
    public string? CanonicalBrowserName { get; set;  }

    /// <inheritdoc />
    public override string? Title
    {
        get
        {
            try
            {
                // Title is null when there is no file name. Any path error is swallowed so that
                // the getter never throws.
                string? fileName = Path.GetFileName(ExecutablePath);
                return string.IsNullOrEmpty(fileName) ? null : string.Format(Strings.AspNetCoreSessionTitle, fileName);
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

        // Nulls are written as empty strings because protobuf string fields cannot hold null. The
        // round trip therefore turns "" into null.
        message.ProcessOptions.AspNetCoreOptions = new AspNetCoreSessionOptionsMessage
        {
            ExecutablePath = ExecutablePath ?? string.Empty,
            Arguments = Arguments ?? string.Empty,
            WorkingDirectory = WorkingDirectory ?? string.Empty,
            Environment = Environment ?? string.Empty,
            ApplicationUrls = ApplicationUrls ?? string.Empty,
            BrowserUrl = BrowserUrl ?? string.Empty,
            CanonicalBrowserName = CanonicalBrowserName ?? string.Empty
        };
    }

    /// <inheritdoc />
    public override ProfilerSession CreateSession()
    {
        return new AspNetCoreSession(this);
    }
}
