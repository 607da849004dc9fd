using System.Collections.Generic;
using ActiproSoftware.Windows.Data.Filtering;

namespace WelvoTec.UI.Core.Filtering;

/// <summary>
/// Provides a method to resolve sub-match strings.
/// </summary>
/// <remarks>
/// <see cref="GetCaptures"/>, which returns the capture associated with a group or results within a
/// string, is declared in the other part.
/// </remarks>
internal partial interface IStringCaptureProvider;
