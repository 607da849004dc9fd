/*
 * Holds the IIS Express launch settings and converts them to and from the protobuf options
 * message. When read from a message, the strings go through EmptyStringToNull; when written, null
 * strings become string.Empty. The flags cross the boundary as an int. CreateSession builds an
 * IISExpressSession, which copies these values at construction, so later changes to this object do
 * not affect a session that already exists.
 */
using WelvoTec.Foundation.Session.Serialization;
using WelvoTec.Foundation.Protobuf;

namespace WelvoTec.Foundation.Session;

public class IISExpressSessionOptions : ProcessSessionOptions
{
    public IISExpressSessionOptions()
    {
        IISExpressSessionFlags = IISExpressSessionFlags.None;
    }

    internal IISExpressSessionOptions(ProfilerSessionOptionsMessage message)
        : base(message)
    {
        // The base constructor has already read the shared process options before this check
        // rejects a message without IIS Express options.
        if (message.ProcessOptions.IisExpressOptions == null)
        {
            throw new ArgumentException("IisExpressOptions is null.", nameof(message));
        }

        var iisExpressOptions = message.ProcessOptions.IisExpressOptions;
        InstallDirectory = iisExpressOptions.InstallDirectory.EmptyStringToNull();
        SiteName = iisExpressOptions.SiteName.EmptyStringToNull();
        ApplicationHostConfigPath = iisExpressOptions.ApplicationHostConfigPath.EmptyStringToNull();
        BrowserUrl = iisExpressOptions.BrowserUrl.EmptyStringToNull();
        CanonicalBrowserName = iisExpressOptions.CanonicalBrowserName.EmptyStringToNull();
        // The int is cast without validation, so unknown bits are kept as they are.
        IISExpressSessionFlags = (IISExpressSessionFlags)iisExpressOptions.IisExpressSessionFlags;
        ApplicationAssemblyPath = iisExpressOptions.ApplicationAssemblyPath.EmptyStringToNull();
        Environment = iisExpressOptions.Environment.EmptyStringToNull();
    }

    public string? InstallDirectory { get; set; }
    public string? SiteName { get; set; }
    public string? ApplicationHostConfigPath { get; set; }
    public string? BrowserUrl { get; set; }
    public string? CanonicalBrowserName { get; set; }
    public IISExpressSessionFlags IISExpressSessionFlags { get; set; }
    public string? ApplicationAssemblyPath { get; set; }
    public string? Environment { get; set; }

    /// <summary>
    /// Title is null when SiteName is null.
    /// </summary>
    public override string? Title => SiteName != null ? string.Format(Strings.IISExpressSessionTitle, SiteName) : null;

    private protected override void FillMessage(ProfilerSessionOptionsMessage message)
    {
        ArgumentNullException.ThrowIfNull(message);
        base.FillMessage(message);
        // A new message object replaces any IIS Express options that were already present, and it
        // is filled after the base fields.
        message.ProcessOptions.IisExpressOptions = new IISExpressSessionOptionsMessage
        {
            InstallDirectory = InstallDirectory ?? string.Empty,
            SiteName = SiteName ?? string.Empty,
            ApplicationHostConfigPath = ApplicationHostConfigPath ?? string.Empty,
            BrowserUrl = BrowserUrl ?? string.Empty,
            CanonicalBrowserName = CanonicalBrowserName ?? string.Empty,
            IisExpressSessionFlags = (int)IISExpressSessionFlags,
            ApplicationAssemblyPath = ApplicationAssemblyPath ?? string.Empty,
            Environment = Environment ?? string.Empty,
        };
    }

    public override ProfilerSession CreateSession()
    {
        return new IISExpressSession(this);
    }
}
