/*
 * Immutable progress report; a NaN value marks progress as indeterminate, which the one-argument
 * constructor and Loading use.
 */
namespace WelvoTec.UI.Core.Mvvm;

internal record ProgressInfo(string Description, double Value) : IProgressInfo
{
    public ProgressInfo(string Description) : this(Description, double.NaN)
    {
    }

    public static ProgressInfo Loading { get; } = new(Strings.LoadingEllipsis);

    public bool IsIndeterminate => double.IsNaN(Value);

    public static ProgressInfo CreateLoading(double value) => new(Strings.LoadingEllipsis, value);
}
