using System.Collections.ObjectModel;
using WelvoTec.Foundation.Protobuf;
using WelvoTec.Foundation.Session.Serialization;

namespace WelvoTec.Foundation.Session;

/// <summary>
/// Options for <see cref="IISSession"/>.
/// </summary>
public class IISSessionOptions : ServiceProcessSessionOptions
{
    /// <summary>
    /// Initializes a new instance of the <see cref="IISSessionOptions"/> class.
    /// </summary>
    public IISSessionOptions()
    {
    }

    internal IISSessionOptions(ProfilerSessionOptionsMessage message)
        : base(message)
    {
        // The ServiceProcessOptions section itself is assumed to exist here; only the IIS part is
        // checked.
        if (message.ServiceProcessOptions.IisOptions == null)
        {
            throw new ArgumentException($"{nameof(message.ServiceProcessOptions.IisOptions)} is null.", nameof(message));
        }
        var iisOptions = message.ServiceProcessOptions.IisOptions;

        foreach (var item in iisOptions.ProfiledItems)
        {
            // Converts each serialized selector back into its selector type.
            ProfiledItems.Add(item.ToSelector());
        }
        // Protobuf strings cannot be null, so empty strings stand for unset and become null again
        // here.
        BrowserUrl = iisOptions.BrowserUrl.EmptyStringToNull();
        CanonicalBrowserName = iisOptions.CanonicalBrowserName.EmptyStringToNull();
    }

    /// <summary>
    /// Gets a list of items to be profiled within IIS.
    /// </summary>
    public Collection<IISItemSelector> ProfiledItems { get; } = new Collection<IISItemSelector>();

    /// <summary>
    /// Gets or sets the URL that should be opened in the user's web browser. Takes the launch behavior into account.
    /// </summary>
    public string? BrowserUrl { get; set; }

    /// <summary>
    /// Gets or sets the name of the web browser that should be used. Takes the launch behavior into account.
    /// </summary>
    public string? CanonicalBrowserName { get; set; }

    public override string Title => ProfilerSessionHelper.FormatSessionTitle(Strings.IISSessionTitle, "{0}", ProfiledItems.Select(i => i.Title));

    private protected override void FillMessage(ProfilerSessionOptionsMessage message)
    {
        ArgumentNullException.ThrowIfNull(message, nameof(message));

        base.FillMessage(message);

        var iisOptions = new IISSessionOptionsMessage
        {
            BrowserUrl = BrowserUrl ?? string.Empty,
            CanonicalBrowserName = CanonicalBrowserName ?? string.Empty,
        };
        iisOptions.ProfiledItems.AddRange(ProfiledItems.Select(s => s.ToMessage()));
        // Needs ServiceProcessOptions to exist after the base fill, or this assignment would fail.
        message.ServiceProcessOptions.IisOptions = iisOptions;
    }

    public override ProfilerSession CreateSession() => new IISSession(this);
}
