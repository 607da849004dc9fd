using System;
using WelvoTec.Foundation.Common;
using WelvoTec.UI.Modules.Data.Interfaces;
using WelvoTec.UI.Modules.Timeline.Interfaces.Data;
using WelvoTec.UI.Modules.Timeline.Interfaces.Items;

namespace WelvoTec.UI.Modules.Timeline.Implementations.Data;

/// <summary>
///   Provides timeline data for the specified timeline visualization.
/// </summary>
/// <typeparam name="TData">The type of the data.</typeparam>
internal abstract class TimelineDataSource<TData> : ITimelineDataSource<TData>
{
	/// <summary>
	///   Gets a source of the most recent data.
	/// </summary>
	public abstract IObservable<TData> Data { get; }
}
