using System;

namespace WelvoTec.UI.Core.Helpers;

/// <summary>
/// Flags combine with bitwise OR. For example, CaseSensitive | MatchWord gives 3, and None means no
/// option is set.
/// </summary>
[Flags]
internal enum FindOptions
{
    /// <summary>
    /// The default option (no option).
    /// </summary>
    None = 0,

    /// <summary>
    /// Option to search case sensitive.
    /// </summary>
    CaseSensitive = 1,

    /// <summary>
    /// Option to search for whole words only.
    /// </summary>
    MatchWord = 2,

    /// <summary>
    /// Option to use regular expressions.
    /// </summary>
    RegularExpression = 4,

    /// <summary>
    /// Option to use multi-line expression mode if a regular
    /// expression is used.
    /// </summary>
    MultiLine = 8
}
