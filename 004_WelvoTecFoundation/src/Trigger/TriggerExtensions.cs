/*
 * Adds a CreateClientAsync overload that picks the trigger platform matching the bitness of the
 * calling process, then forwards the flags and cancellation token to the manager.
 */
using System;
using System.Threading;
using System.Threading.Tasks;

namespace WelvoTec.Foundation.Trigger
{
	public static class TriggerExtensions
	{
		public static async Task<ITriggerProcessClient> CreateClientAsync(this ITriggerManager manager, TriggerFlags flags = TriggerFlags.None, CancellationToken cancellationToken = default)
		{
			ArgumentNullException.ThrowIfNull(manager);

			var currentPlatform = Environment.Is64BitProcess ? TriggerPlatform.X64 : TriggerPlatform.X86;
			return await manager.CreateClientAsync(currentPlatform, flags, cancellationToken).ConfigureAwait(false);
		}
	}
}
