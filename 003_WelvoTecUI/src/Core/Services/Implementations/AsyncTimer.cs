using JetBrains.Annotations;
using static WelvoTec.Shared.Exceptions;
using WelvoTec.UI.Core.Services.Interfaces;
using ITimer = WelvoTec.UI.Core.Services.Interfaces.ITimer;

namespace WelvoTec.UI.Core.Services.Implementations;

/// <summary>
/// Runs the tick action repeatedly with the interval as the delay between the end of one tick and
/// the start of the next; ticks never overlap.
/// </summary>
internal class AsyncTimer : ITimer
{
	private readonly TimeSpan interval;
	[NotNull]
	private readonly Func<CancellationToken, Task> tickAction;
	private CancellationTokenSource? cts;

	public AsyncTimer(TimeSpan interval, [NotNull] Func<CancellationToken, Task> tickAction)
	{
		// Zero is allowed and gives back-to-back ticks.
		if (interval < TimeSpan.Zero)
			throw Argument.Negative(interval);
		this.interval   = interval;
		this.tickAction = tickAction ?? throw new ArgumentNullException(nameof(tickAction));
	}

	public bool IsEnabled
	{
		get => cts != null;
		set
		{
			if (value)
			{
				// Start the timer
				if (cts is null)
				{
					cts = new();
					// Not awaited; the loop runs on its own until its token is cancelled.
					RunTimer(cts.Token);
				}
			}
			else
			{
				// Stop the timer
				if (cts != null)
				{
					// Cancelling the old token stops its loop; because a fresh source is made on
					// each start, re-enabling never revives the old loop.
					cts.Cancel();
					cts = null;
				}
			}
		}
	}

	private async void RunTimer(CancellationToken cancellationToken)
	{
		while (!cancellationToken.IsCancellationRequested)
		{
			try
			{
				await Task.Delay(interval, cancellationToken);
				// The tick gets the same token, so stopping the timer also cancels a running tick.
				await tickAction(cancellationToken);
			}
			catch (OperationCanceledException)
			{
				// Ignore, we expect this when the cancellation token is triggered
			}
			catch (Exception)
			{
				// A failing tick must not end the loop; the next tick runs after the interval.
			}
		}
	}
}
