/*
 * Relays close requests through CloseRequested and holds the close guards that the shell view
 * model queries before closing.
 */
using WelvoTec.UI.Modules.Shell.Interfaces;

namespace WelvoTec.UI.Modules.Shell.Implementations;

class ShellService : IShellService
{
	public event EventHandler? CloseRequested;

	/// <summary>
	/// A HashSet, so adding the same delegate twice keeps one entry.
	/// </summary>
	public ICollection<Func<CancellationToken, Task<bool>>> CloseGuards { get; } = new HashSet<Func<CancellationToken, Task<bool>>>();

	public void Close() => OnCloseRequested(EventArgs.Empty);

	protected virtual void OnCloseRequested(EventArgs e) => CloseRequested?.Invoke(this, e);
}
