using System.Diagnostics.CodeAnalysis;
using WelvoTec.Foundation.Session.Serialization;
using WelvoTec.Foundation.Trigger.Rpc;

namespace WelvoTec.Foundation.Session;

/// <summary>
/// Base class for types that can select profiled items of an IIS session.
/// </summary>
public abstract class IISItemSelector
{
    /// <summary>
    /// Gets the display title of the selector.
    /// </summary>
    public abstract string Title { get; }

    /// <summary>
    /// Gets application pool names for a given IIS configuration.
    /// </summary>
    public abstract IEnumerable<string> GetApplicationPools(IISConfigurationMessage configuration);

    /// <summary>
    /// Validates the selector using the specified IIS configuration.
    /// </summary>
    /// <returns>true, if the validation succeeded, false otherwise. If false, the parameter <paramref name="errorMessage"/> contains an error message.</returns>
    public abstract bool Validate(IISConfigurationMessage configuration, [NotNullWhen(false)] out string? errorMessage);

    /// <summary>
    /// Initializes a new instance of the <see cref="IISItemSelector"/> class.
    /// </summary>
    protected IISItemSelector()
    {
    }

    /// <summary>
    /// Only checks the message; derived classes read their own sub-message from it.
    /// </summary>
    private protected IISItemSelector(IISItemSelectorMessage message)
    {
        ArgumentNullException.ThrowIfNull(message, nameof(message));
    }

    /// <summary>
    /// Each derived class adds its part through FillMessage, calling the base first.
    /// </summary>
    internal IISItemSelectorMessage ToMessage()
    {
        var result = new IISItemSelectorMessage();
        FillMessage(result);
        return result;
    }

    private protected virtual void FillMessage(IISItemSelectorMessage message)
    {
        ArgumentNullException.ThrowIfNull(message, nameof(message));
    }
}
