/*
 * Reads the version, informational version and release time from the entry assembly once, at
 * construction, and throws if any of them is missing.
 */
using System.Globalization;
using System.Reflection;
using WelvoTec.UI.Core.Services.Interfaces;

namespace WelvoTec.UI.Core.Services.Implementations
{
    /// <summary>
    /// The product information.
    /// </summary>
    internal class ProductInfo : IProductInfo
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ProductInfo"/> class.
        /// </summary>
        /// <exception cref="Exception">The product information could not be obtained.</exception>
        public ProductInfo()
        {
            // The entry assembly can be null when managed code is loaded from an unmanaged host,
            // hence the explicit throw.
            Assembly assembly = Assembly.GetEntryAssembly() ?? throw new InvalidOperationException("Failed to get entry assembly.");
            this.Version = assembly.GetName().Version ?? throw new InvalidOperationException("Assembly version is not set.");
            this.InformationalVersion = assembly.GetCustomAttribute<AssemblyInformationalVersionAttribute>()?.InformationalVersion ?? throw new InvalidOperationException("Informational version is not set.");
            // The release time comes from an assembly metadata attribute whose key must match
            // exactly; if several share that key, the first one wins.
            string releaseTimeText = assembly.GetCustomAttributes<AssemblyMetadataAttribute>().FirstOrDefault(a => a.Key == "WelvoTec.ReleaseTime")?.Value ?? throw new InvalidOperationException("Release time is not set.");
            // "O" is the round-trip format, so only a full ISO 8601 timestamp with offset parses;
            // any other shape throws a FormatException.
            this.ReleaseTime = DateTimeOffset.ParseExact(releaseTimeText, "O", CultureInfo.InvariantCulture);
        }

        /// <inheritdoc/>
        public string Title => Strings.ApplicationTitle;

        /// <inheritdoc/>
        public Version Version { get; }

        /// <inheritdoc/>
        public string InformationalVersion { get; }

        /// <inheritdoc/>
        public DateTimeOffset ReleaseTime { get; }
    }
}
