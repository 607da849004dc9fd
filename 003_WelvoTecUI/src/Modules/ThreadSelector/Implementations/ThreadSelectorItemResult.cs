/*
 * Mutable holder for one thread row. It has a RowId plus the same name, id and time values that
 * ThreadSelectorItem exposes.
 */
using System.CodeDom.Compiler;
using WelvoTec.Foundation.Common;

namespace WelvoTec.UI.Modules.ThreadSelector.Implementations;

internal class ThreadSelectorItemResult
{
    public long RowId { get; set; }

    public string Name { get; set; }

    public int? Id { get; set; }

    public PreciseTimeSpan? SelectedTime { get; set; }

    public PreciseTimeSpan? TotalTime { get; set; }
}
