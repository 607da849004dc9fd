using WelvoTec.UI.Core.Mvvm;

namespace WelvoTec.UI.Modules.CallList.Interfaces.Aggregation;

/// <summary>
/// Aggregates the calls and types of the current data, loaded asynchronously.
/// </summary>
internal interface ICallListAggregationSource : IAsyncDataSource<ICallListAggregationResult>
{
}
