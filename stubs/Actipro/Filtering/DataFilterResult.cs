// Stand-in for ActiproSoftware's data filter result.
namespace ActiproSoftware.Windows.Data.Filtering;

public enum DataFilterResult
{
    Excluded,
    Included,
    /// <summary>Same as <see cref="Included"/> (older name).</summary>
    True = Included
}
