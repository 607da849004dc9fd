/*
 * Derives every key of a time-type group from one base key. The base key is the group key, the
 * auto-select key is combined from it, and each profiler time type gets a key combined from the
 * group key and the time type's name.
 */
using WelvoTec.Foundation.Common;

namespace WelvoTec.UI.Modules.Timeline.Implementations.Composition;

internal class TimeItemKeys
{
	public TimeItemKeys(string key)
	{
		ArgumentNullException.ThrowIfNull(key);

		Group = key;
		AutoSelect = TimelineItemKeys.Combine(key, "AutoSelect");
	}

	public string Group { get; }
	public string AutoSelect { get; }

	public string CpuTime => GetTimeKey(ProfilerTimeType.Cpu);
	public string BlockingTime => GetTimeKey(ProfilerTimeType.Blocking);
	public string TotalTime => GetTimeKey(ProfilerTimeType.Total);

	public string GetTimeKey(ProfilerTimeType timeType)
	{
		return TimelineItemKeys.Combine(Group, timeType.ToString());
	}
}
