/*
 * A progress snapshot: an optional description, a numeric value, and an indeterminate flag.
 */
namespace WelvoTec.UI.Core.Mvvm;

internal interface IProgressInfo
{
    string? Description { get; }

    double Value { get; }

    bool IsIndeterminate { get; }
}
