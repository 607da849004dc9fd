/*
 * Counts nested Enter calls, and disposing each returned handle decrements the count. EnterCount
 * notifications fire on every change. IsEntered notifications fire only when the count crosses
 * between zero and positive, such as 0→1 or 1→0, not 1→2.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using WelvoTec.Shared;

namespace WelvoTec.UI.Core.Common;

internal class Scope : ObservableObject
{
	private int enterCount;

	public IDisposable Enter()
	{
		EnterCount++;
		return new DisposeAction(() => EnterCount--);
	}

	public int EnterCount
	{
		get => enterCount;
		private set
		{
			if (enterCount != value)
			{
				// Compared before assigning, because IsEntered reads enterCount and would already
				// see the new count afterwards.
				bool isEnteredChanged = IsEntered != (value > 0);
				enterCount = value;
				OnPropertyChanged();
				OnEnterCountChanged(EventArgs.Empty);

				if (isEnteredChanged)
				{
					OnPropertyChanged(nameof(IsEntered));
					OnIsEnteredChanged(EventArgs.Empty);
				}
			}
		}
	}

	public bool IsEntered => EnterCount > 0;

	public event EventHandler? EnterCountChanged;

	protected virtual void OnEnterCountChanged(EventArgs e)
	{
		EnterCountChanged?.Invoke(this, e);
	}

	public event EventHandler? IsEnteredChanged;

	protected virtual void OnIsEnteredChanged(EventArgs e)
	{
		IsEnteredChanged?.Invoke(this, e);
	}
}
