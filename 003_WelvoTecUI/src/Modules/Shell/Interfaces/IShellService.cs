/*
 * Shell closing: a Close method, a CloseRequested event and a mutable collection of async close
 * guards.
 */
namespace WelvoTec.UI.Modules.Shell.Interfaces;

internal interface IShellService
{
  ICollection<Func<CancellationToken, Task<bool>>> CloseGuards { get; }
  void Close();
  event EventHandler? CloseRequested;
}
