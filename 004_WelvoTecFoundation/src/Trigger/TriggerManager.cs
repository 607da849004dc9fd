/*
 * Starts trigger processes and keeps one per platform, flags and error-report setting, handing out
 * clients to them. A cache miss runs a short handshake. A temporary parent server is started, the
 * trigger exe is launched with that server's port and token, and the trigger's own port and token
 * arrive in a ready message within ten seconds. The server is then shut down and a TriggerProcess
 * is cached. An async lock serializes these steps. The manager also reports whether an elevation
 * prompt is still needed: only while this process is not elevated and no elevated trigger is
 * cached.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.Extensions.Logging;
using Nito.AsyncEx;
using WelvoTec.Foundation.Common;
using Environment = System.Environment;

namespace WelvoTec.Foundation.Trigger
{
	public class TriggerManager : ITriggerManager
	{
		private static readonly int currentProcessId;

		private static readonly bool isCurrentProcessElevated;

		private readonly AsyncLock mutex = new AsyncLock();

		private readonly Dictionary<TriggerKey, TriggerProcess> triggerProcesses = new Dictionary<TriggerKey, TriggerProcess>();

		private readonly ILoggerFactory loggerFactory;

		private readonly Func<bool> sendErrorReports;

		/// <summary>
		/// Volatile because the getter reads it outside the lock while CreateClientAsync updates
		/// it.
		/// </summary>
		private volatile bool isElevationConsentRequired;

		static TriggerManager()
		{
			using (var currentProcess = Process.GetCurrentProcess())
			{
				currentProcessId = currentProcess.Id;
			}

			isCurrentProcessElevated = WelvoTec.Interop.NativeMethods.IsProcessElevated();
		}

		public TriggerManager(ILoggerFactory loggerFactory, Func<bool> sendErrorReports)
		{
			this.loggerFactory = loggerFactory ?? throw new ArgumentNullException(nameof(loggerFactory));
			this.sendErrorReports = sendErrorReports ?? throw new ArgumentNullException(nameof(sendErrorReports));

			isElevationConsentRequired = !isCurrentProcessElevated;
		}

		public async Task<ITriggerProcessClient> CreateClientAsync(TriggerPlatform platform, TriggerFlags flags, CancellationToken cancellationToken = default)
		{
			using (await mutex.LockAsync(cancellationToken).ConfigureAwait(false))
			{
				// The error-report setting is read on every call, so changing it leads to a
				// separate trigger process.
				var key = new TriggerKey(platform, flags, sendErrorReports());

				if (!triggerProcesses.TryGetValue(key, out var triggerProcess))
				{
					// The lock is held for the whole startup, so concurrent callers with the same
					// key wait and then reuse the result. A failed start adds nothing to the
					// cache.
					triggerProcess = await Task.Run(() => CreateTriggerProcessAsync(key)).ConfigureAwait(false);
					triggerProcesses.Add(key, triggerProcess);
					// A newly cached elevated trigger can clear the need for consent.
					UpdateElevationConsent();
				}

				return triggerProcess.CreateClient();
			}
		}

		private async Task<TriggerProcess> CreateTriggerProcessAsync(TriggerKey triggerKey)
		{
			var readyEvent = new AsyncManualResetEvent();
			var parentService = new TriggerParentService();
			TriggerReadyEventArgs? readyArgs = null;

			parentService.TriggerReady += (sender, args) =>
			{
				readyArgs = args;
				readyEvent.Set();
			};

			var server = new TriggerParentServer(parentService, loggerFactory.CreateLogger<TriggerParentServer>());
			server.Start();

			try
			{
				// The child is told the parent server's port and token so that it can send the
				// ready message back.
				await StartTriggerProcessAsync(triggerKey, server.BoundPort, server.AuthorizationToken).ConfigureAwait(false);

				using (var cts = new CancellationTokenSource(TimeSpan.FromSeconds(10)))
				{
					try
					{
						await readyEvent.WaitAsync(cts.Token).ConfigureAwait(false);
					}
					catch (OperationCanceledException)
					{
						throw new TimeoutException("Timeout while waiting for trigger process ready message.");
					}
				}
			}
			finally
			{
				// The parent server only serves this handshake, so it is shut down on success,
				// timeout and failure alike.
				await server.ShutdownAsync().ConfigureAwait(false);
			}

			if (readyArgs == null)
			{
				throw new InvalidOperationException("Started trigger process did not return required access information.");
			}

			return new TriggerProcess(triggerKey.Platform, triggerKey.Flags, readyArgs.Port, readyArgs.AuthorizationToken);
		}

		private async Task StartTriggerProcessAsync(TriggerKey triggerKey, int parentPort, string parentAuthorizationToken)
		{
			bool startAsAdministrator = triggerKey.Flags.HasFlag(TriggerFlags.ElevatedPrivileges);
			string executablePath = GetTriggerExecutablePath(triggerKey.Platform);
			string arguments = FormattableString.Invariant($"--parent-process-id {currentProcessId} --parent-port {parentPort} --parent-authorization-token {parentAuthorizationToken}");

			if (triggerKey.SendErrorReports)
			{
				arguments += " --send-error-reports";
			}

			var elevatedProcess = GetElevatedProcess();

			// An already elevated trigger can launch the new one, so the runas path below is only
			// taken when no elevated trigger is cached or this process is already elevated.
			if (startAsAdministrator && !isCurrentProcessElevated && elevatedProcess != null)
			{
				// start trigger process asynchronously from existing elevated process
				var elevatedProcessClient = elevatedProcess.CreateClient();

				await using (elevatedProcessClient.ConfigureAwait(false))
				{
					await elevatedProcessClient.StartProcessAsync(executablePath, arguments).ConfigureAwait(false);
				}
			}
			else
			{
				// Shell execute is needed for the runas verb to take effect.
				var startInfo = new ProcessStartInfo(executablePath, arguments) { UseShellExecute = true };

				if (startAsAdministrator)
				{
					startInfo.Verb = "runas";
				}

				try
				{
					// The child is not tracked through this Process object. Its readiness arrives
					// through the ready event instead.
					Process.Start(startInfo)?.Dispose();
				}
				catch (Exception ex)
				{
					throw new InvalidOperationException(
						$"Can't start trigger process '{executablePath}'.",
						ex).DisableRemoteLoggingIf(ex is System.ComponentModel.Win32Exception win32Exception && win32Exception.NativeErrorCode == 1223);
				}
			}
		}

		private TriggerProcess? GetElevatedProcess()
		{
			// Any cached elevated trigger qualifies, whatever its platform.
			return triggerProcesses.Values.FirstOrDefault(p => p.Flags.HasFlag(TriggerFlags.ElevatedPrivileges));
		}

		private static string GetTriggerExecutablePath(TriggerPlatform platform)
		{
			string triggerExecutablePath = TriggerHelper.GetTriggerExecutablePath(platform);

			if (!File.Exists(triggerExecutablePath))
			{
				throw new ArgumentException($"Trigger executable for platform {platform} not found.", nameof(platform));
			}

			return triggerExecutablePath;
		}

		public bool IsElevationConsentRequired
		{
			get
			{
				return isElevationConsentRequired;
			}
			private set
			{
				// The event fires only on an actual change.
				if (isElevationConsentRequired != value)
				{
					isElevationConsentRequired = value;
					OnElevationConsentChanged(EventArgs.Empty);
				}
			}
		}

		public event EventHandler? ElevationConsentChanged;

		protected virtual void OnElevationConsentChanged(EventArgs e) => ElevationConsentChanged?.Invoke(this, e);

		private void UpdateElevationConsent()
		{
			IsElevationConsentRequired = !isCurrentProcessElevated && GetElevatedProcess() == null;
		}

		/// <summary>
		/// A record gives value equality, so equal settings map to the same dictionary entry.
		/// </summary>
		private record TriggerKey(TriggerPlatform Platform, TriggerFlags Flags, bool SendErrorReports)
		{
		}
	}
}
