namespace WelvoTec.UI.Core.Settings;

/// <summary>
/// Default <see cref="string" /> values for <see cref="ISettings" /> instances.
/// </summary>
internal static class DefaultSettingValues
{
    /// <summary>
    /// "0"
    /// </summary>
    public const string Zero = "0";

    /// <summary>
    /// "True"
    /// </summary>
    public const string True = "True";

    /// <summary>
    /// "False"
    /// </summary>
    public const string False = "False";

    /// <summary>
    /// "NaN"
    /// </summary>
    public const string NaN = "NaN";
}
