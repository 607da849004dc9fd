// Stand-in for ActiproSoftware's string filter base class: matches a source string against Value
// with Operator, ignoring case.
namespace ActiproSoftware.Windows.Data.Filtering;

public abstract class StringFilterBase : DataFilterBase
{
    private string? value;
    private StringFilterOperator @operator;
    private DataFilterResult includedFilterResult = DataFilterResult.Included;

    public string? Value { get => value; set => Set(ref this.value, value); }

    public StringFilterOperator Operator { get => @operator; set => Set(ref @operator, value); }

    /// <summary>The result returned for an item that matches.</summary>
    public DataFilterResult IncludedFilterResult { get => includedFilterResult; set => Set(ref includedFilterResult, value); }

    private const StringComparison Comparison = StringComparison.OrdinalIgnoreCase;

    protected bool FilterByString(string? source, string? filterValue)
    {
        if (string.IsNullOrEmpty(filterValue))
        {
            return true;
        }
        if (source is null)
        {
            return false;
        }
        return Operator switch
        {
            StringFilterOperator.StartsWith => source.StartsWith(filterValue, Comparison),
            StringFilterOperator.EndsWith => source.EndsWith(filterValue, Comparison),
            StringFilterOperator.Equals => source.Equals(filterValue, Comparison),
            _ => source.Contains(filterValue, Comparison)
        };
    }

    /// <summary>Returns the parts of <paramref name="source"/> that <paramref name="filterValue"/> matches.</summary>
    protected IEnumerable<StringFilterCapture> GetCaptures(string source, string? filterValue)
    {
        ArgumentNullException.ThrowIfNull(source);
        if (string.IsNullOrEmpty(filterValue) || !FilterByString(source, filterValue))
        {
            yield break;
        }
        switch (Operator)
        {
            case StringFilterOperator.StartsWith:
            case StringFilterOperator.Equals:
                yield return new StringFilterCapture(0, filterValue.Length);
                break;
            case StringFilterOperator.EndsWith:
                yield return new StringFilterCapture(source.Length - filterValue.Length, filterValue.Length);
                break;
            default:
                for (var index = source.IndexOf(filterValue, Comparison); index >= 0; index = source.IndexOf(filterValue, index + filterValue.Length, Comparison))
                {
                    yield return new StringFilterCapture(index, filterValue.Length);
                }
                break;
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
