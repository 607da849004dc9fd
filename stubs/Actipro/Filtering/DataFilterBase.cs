// Stand-in for ActiproSoftware's data filter base class.
namespace ActiproSoftware.Windows.Data.Filtering;

public abstract class DataFilterBase : IDataFilter
{
    public event EventHandler? FilterChanged;

    public abstract DataFilterResult Filter(object item, object? context);

    protected void RaiseFilterChangedEvent() => FilterChanged?.Invoke(this, EventArgs.Empty);
}
