namespace WelvoTec.UI.Core.Helpers;

/// <summary>
/// Backed by uint, with Large as 0 and Small as 1.
/// </summary>
internal enum ShellFileIconType : uint
{
    /// <summary>
    /// Get the large icon for the given file type.
    /// </summary>
    Large,

    /// <summary>
    /// Get the small icon for the given file type.
    /// </summary>
    Small,
}
