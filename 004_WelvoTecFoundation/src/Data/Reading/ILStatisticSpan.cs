using WelvoTec.Foundation.Common;

namespace WelvoTec.Foundation.Data.Reading;

/// <summary>
/// Represents a span of IL statistics from an <see cref="IILStatisticReader"/>.
/// </summary>
public class ILStatisticSpan
{
    /// <summary>
    /// Initializes a new <see cref="ILStatisticSpan"/> instance.
    /// </summary>
    /// <param name="offset">The IL offset.</param>
    /// <param name="previousOffset">The previous IL offset.</param>
    /// <param name="elapsedTime">The amount of time that was spent executing the IL.</param>
    /// <param name="beginEnterCount">The number of times the first offset of the IL range was entered.</param>
    /// <param name="endEnterCount">The number of times the last offset of the IL range was entered.</param>
    public ILStatisticSpan(int offset, int previousOffset, ProfilerTimeSpan elapsedTime, double beginEnterCount, double endEnterCount)
    {
        // Values are stored as given with no range checks; an offset pair identifies the IL range.
        Offset = offset;
        PreviousOffset = previousOffset;
        ElapsedTime = elapsedTime;
        BeginEnterCount = beginEnterCount;
        EndEnterCount = endEnterCount;
    }

    /// <summary>
    /// Gets the IL offset.
    /// </summary>
    /// <value>A <see cref="int"/> value.</value>
    public int Offset { get; }

    /// <summary>
    /// Gets the previous IL offset.
    /// </summary>
    /// <value>A <see cref="int"/> value.</value>
    public int PreviousOffset { get; }

    /// <summary>
    /// Gets the amount of time that was spent executing the IL.
    /// </summary>
    /// <value>A <see cref="ProfilerTimeSpan"/> value.</value>
    public ProfilerTimeSpan ElapsedTime { get; }

    /// <summary>
    /// Gets the number of times the first offset of the IL range was entered.
    /// </summary>
    /// <value>A <see cref="double"/> value.</value>
    /// <remarks>
    /// This value is reported as a <see cref="double"/> because there are situations where a fractional part can be calucated.
    /// When this situation arises, a best guess value, between the previous enter and end enter counts, will be returned.
    /// </remarks>
    public double BeginEnterCount { get; }

    /// <summary>
    /// Gets the number of times the last offset of the IL range was entered.
    /// </summary>
    /// <value>A <see cref="double"/> value.</value>
    /// <remarks>
    /// This value is reported as a <see cref="double"/> because there are situations where a fractional part can be calucated.
    /// When this situation arises, a best guess value, between the previous enter and end enter counts, will be returned.
    /// </remarks>
    public double EndEnterCount { get; }
}
