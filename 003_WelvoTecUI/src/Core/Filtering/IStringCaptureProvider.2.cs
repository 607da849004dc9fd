using System.Collections.Generic;
using ActiproSoftware.Windows.Data.Filtering;

namespace WelvoTec.UI.Core.Filtering;

/// <summary>
/// Provides a method to resolve sub-match strings.
/// </summary>
internal interface IStringCaptureProvider
{
    /// <summary>
    /// Returns the capture associated with a group or results within a string.
    /// </summary>
    IEnumerable<StringFilterCapture> GetCaptures(string source);
}
