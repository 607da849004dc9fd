// Stand-in for ActiproSoftware's data filter interface.
namespace ActiproSoftware.Windows.Data.Filtering;

public interface IDataFilter
{
    event EventHandler? FilterChanged;

    DataFilterResult Filter(object item, object? context);
}
