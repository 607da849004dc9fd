using WelvoTec.Foundation.Common;
using WelvoTec.UI.Modules.CallGrid.Interfaces;

namespace WelvoTec.UI.Modules.CallGrid.Implementations;

/// <summary>
/// Implements a class that tracks the maximum values displayed in a call grid.
/// </summary>
internal class CallGridMaximums
{
	/// <summary>
	/// Gets the max items tiem.
	/// </summary>
	public ProfilerTimeTuple MaxItemTime { get; private set; }

	/// <summary>
	/// Gets the max item hit count.
	/// </summary>
	public double MaxItemHitCount { get; private set; }

	/// <summary>
	/// Resets the maximums.
	/// </summary>
	public void Reset()
	{
		// Reset

		MaxItemTime = ProfilerTimeTuple.Zero;
		// Zero is the starting floor, so a grid with only negative or empty values reports zero
		// maximums.
		MaxItemHitCount = 0;
	}

	/// <summary>
	/// Adds an item time.
	/// </summary>
	/// <param name="time">
	/// Indicates the <see cref="ProfilerTimeSpan"/>.
	/// </param>
	public void AddItemTime(ProfilerTimeSpan time)
		=> MaxItemTime = ProfilerTimeTuple.Max(MaxItemTime, new ProfilerTimeTuple(time));

	/// <summary>
	/// Adds an item time.
	/// </summary>
	/// <param name="time">
	/// Indicates the <see cref="ProfilerTimeSpan"/>.
	/// </param>
	public void AddItemTime(ProfilerTimeSpan? time)
	{
		// A null time is ignored and leaves the running maximum unchanged.
		if (time is not null)
		{
			// The tuple maximum keeps the largest value seen for each time kind.
			AddItemTime(time.Value);
		}
	}

	/// <summary>
	/// Adds an item hit count.
	/// </summary>
	public void AddItemHitCount(double hitCount)
		=> MaxItemHitCount = Math.Max(MaxItemHitCount, hitCount);

	/// <summary>
	/// Adds an item hit count.
	/// </summary>
	public void AddItemHitCount(double? hitCount)
	{
		// A null hit count leaves the running maximum unchanged.
		if (hitCount is not null)
		{
			// For example, adding 5 and then 3 keeps 5.
			AddItemHitCount(hitCount.Value);
		}
	}

	/// <summary>
	/// Adds an <see cref="ICallGridItem"/>.
	/// </summary>
	public void AddItem(ICallGridItem item)
	{
		// Both exclusive and inclusive times feed one shared time maximum, so the largest of
		// either becomes the scale.
		ArgumentNullException.ThrowIfNull(item);

		// Exclusive time never exceeds inclusive time when child time is within the total, so this
		// mainly matters when one of the two is null.
		AddItemTime(item.TimeWithoutChildren);
		AddItemTime(item.TimeWithChildren);
		AddItemHitCount(item.HitCount);
	}

	/// <summary>
	/// Copies the maximum values to a <see cref="ICallGridTree" />.
	/// </summary>
	public void CopyTo(ICallGridTree tree)
	{
		ArgumentNullException.ThrowIfNull(tree);

		// Copying pushes the maximums onto the tree; later calls to Add do not update it until
		// CopyTo runs again.
		tree.MaxItemTime = MaxItemTime;
		tree.MaxItemHitCount = MaxItemHitCount;
	}
}
