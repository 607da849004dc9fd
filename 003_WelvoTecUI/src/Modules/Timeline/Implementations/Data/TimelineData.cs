using WelvoTec.UI.Modules.Timeline.Interfaces.Data;

namespace WelvoTec.UI.Modules.Timeline.Implementations.Data;

/// <summary>
///   Provides timeline data.
/// </summary>
internal abstract class TimelineData : ITimelineData
{
	/// <summary>
	///   Initializes a new instance of the <see cref="TimelineData" /> class.
	/// </summary>
	/// <param name="renderImmediately">Indicates whether data should be rendered immediately.</param>
	protected TimelineData(bool renderImmediately)
	{
		// Flag passed along by derived data types and data sources.
		RenderImmediately = renderImmediately;
	}

	/// <summary>
	///   Gets a value indicating whether data should be rendered immediately.
	/// </summary>
	public bool RenderImmediately { get; }
}
