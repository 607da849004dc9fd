/*
 * Holds the current time filter with change notification, and lets callers select a given time
 * range synchronously or select all asynchronously with cancellation.
 */
using System.ComponentModel;
using System.Threading;
using System.Threading.Tasks;
using WelvoTec.Foundation.Common;
using WelvoTec.Shared;
using CancellationToken = System.Threading.CancellationToken;

namespace WelvoTec.UI.Modules.Data.Interfaces;

interface ITimeFilterService : INotifyPropertyChanged
{
    ITimeFilter TimeFilter { get; set; }

    void Select(Range<PreciseTimeSpan> timeRange);

    Task SelectAllAsync(CancellationToken cancellationToken = default);
}
