using WelvoTec.Shared;

namespace WelvoTec.UI.Core.Common;

/// <summary>
/// Prevents reentrance to members until previous call completes.
/// </summary>
internal class ReentrancyGuard
{
	/// <summary>
	/// Gets a value indicating whether the process has entered this guard.
	/// </summary>
	public bool IsEntered { get; private set; }

	/// <summary>
	/// Throws instead of nesting. Disposing the returned object leaves the guard, so it should be
	/// used in a using block.
	/// </summary>
	public IDisposable Enter()
	{
		if (IsEntered)
		{
			throw new InvalidOperationException("Reentrancy is not supported.");
		}

		IsEntered = true;
		return new DisposeAction(() => IsEntered = false);
	}
}
