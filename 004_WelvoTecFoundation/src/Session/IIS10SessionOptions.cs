using System.Collections.ObjectModel;
using WelvoTec.Foundation.Protobuf;
using WelvoTec.Foundation.Session.Serialization;

namespace WelvoTec.Foundation.Session;

/// <summary>
/// Specifies session options to use when profiling one or more IIS 10.0 applications.
/// </summary>
public class IIS10SessionOptions : ProfilerSessionOptions
{
    /// <summary>
    /// Initializes the session options.
    /// </summary>
    public IIS10SessionOptions()
    {
    }

    /// <summary>
    /// Restores options from a message; the message must carry Iis10Options or an ArgumentException
    /// is thrown.
    /// </summary>
    internal IIS10SessionOptions(ProfilerSessionOptionsMessage message) : base(message)
    {
        if (message.Iis10Options == null)
            throw new ArgumentException("Iis10Options is null.", nameof(message));

        IIS10SessionOptionsMessage iis10Message = message.Iis10Options;

        foreach (IISItemSelectorMessage selector in iis10Message.ProfiledItems)
        {
            ProfiledItems.Add(selector.ToSelector());
        }

        // Protobuf strings cannot be null, so empty strings written by FillMessage are turned back
        // into null here. As a result an empty BrowserUrl is not preserved through a round trip
        // and comes back as null.
        BrowserUrl = ProtobufHelper.EmptyStringToNull(iis10Message.BrowserUrl);
        CanonicalBrowserName = ProtobufHelper.EmptyStringToNull(iis10Message.CanonicalBrowserName);
    }

    /// <summary>
    /// Gets the list of profiled items.
    /// </summary>
    public Collection<IISItemSelector> ProfiledItems { get; } = [];

    /// <summary>
    /// Gets or sets the absolute or relative URL to a page that should be immediately opened in the browser.
    /// </summary>
    /// <value>
    /// <para>
    /// An absolute or relative URL to a page that should be immediately opened in the browser.
    /// </para>
    /// <para>
    /// If <see cref="ProfilerSessionOptions.StartupMode"/> does not equal <see cref="StartupMode.StartProfilingImmediately"/>,
    /// the browser is not opened and this property is ignored.
    /// </para>
    /// <para>If the value is <see langword="null"/>, the browser is not automatically opened.</para>
    /// <para>If the value is an empty string, the URL of the first <see cref="IISServerItem"/> is opened in the browser.</para>
    /// <para>Defaults to <see langword="null"/>.</para>
    /// </value>
    public string? BrowserUrl { get; set; }

    /// <summary>
    /// Gets or sets the canonical name for a known browser.
    /// </summary>
    /// <value>
    /// <para>The canonical name of a known browser ('IE' for Internet Explorer or 'Chrome' for Google Chrome).</para>
    /// <para>Must be <see langword="null"/> when a <see cref="BrowserUrl"/> has been specified.</para>
    /// <para>When this property is not <see langword="null"/>, <see cref="ProfilerSessionOptions.StartupMode"/> must equal <see cref="StartupMode.StartProfilingImmediately"/>.</para>
    /// </value>
    public string? CanonicalBrowserName { get; set; }

    /// <inheritdoc />
    public override string Title => ProfilerSessionHelper.FormatSessionTitle(Strings.IISSessionTitle, "{0}", ProfiledItems.Select(i => i.Title));

    /// <summary>
    /// Writes base fields first, then the IIS part; null strings are stored as empty strings
    /// because protobuf fields cannot hold null.
    /// </summary>
    private protected override void FillMessage(ProfilerSessionOptionsMessage message)
    {
        ArgumentNullException.ThrowIfNull(message);

        base.FillMessage(message);

        IIS10SessionOptionsMessage iis10Message = new()
        {
            BrowserUrl = BrowserUrl ?? string.Empty,
            CanonicalBrowserName = CanonicalBrowserName ?? string.Empty,
        };

        iis10Message.ProfiledItems.AddRange(ProfiledItems.Select(s => s.ToMessage()));
        message.Iis10Options = iis10Message;
    }

    /// <inheritdoc />
    public override ProfilerSession CreateSession()
    {
        return new IIS10Session(this);
    }
}
