// Stand-in for ActiproSoftware's string filter base class: a source string matches when it
// contains Value, ignoring case.
namespace ActiproSoftware.Windows.Data.Filtering;

public abstract class StringFilterBase : DataFilterBase
{
    private const StringComparison Comparison = StringComparison.OrdinalIgnoreCase;
    private string? value;
    private DataFilterResult includedFilterResult = DataFilterResult.Included;

    public string? Value { get => value; set => Set(ref this.value, value); }

    /// <summary>The result returned for an item that matches.</summary>
    public DataFilterResult IncludedFilterResult { get => includedFilterResult; set => Set(ref includedFilterResult, value); }

    protected bool FilterByString(string? source, string? filterValue)
        => string.IsNullOrEmpty(filterValue) || source is not null && source.Contains(filterValue, Comparison);

    /// <summary>Returns the parts of <paramref name="source"/> that <paramref name="filterValue"/> matches.</summary>
    protected IEnumerable<StringFilterCapture> GetCaptures(string source, string? filterValue)
    {
        ArgumentNullException.ThrowIfNull(source);
        if (string.IsNullOrEmpty(filterValue))
        {
            yield break;
        }
        for (var index = source.IndexOf(filterValue, Comparison); index >= 0; index = source.IndexOf(filterValue, index + filterValue.Length, Comparison))
        {
            yield return new StringFilterCapture(index, filterValue.Length);
        }
    }

    private void Set<T>(ref T field, T newValue)
    {
        if (!EqualityComparer<T>.Default.Equals(field, newValue))
        {
            field = newValue;
            RaiseFilterChangedEvent();
        }
    }
}
