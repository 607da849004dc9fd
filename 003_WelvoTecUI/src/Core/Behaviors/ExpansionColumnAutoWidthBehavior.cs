/*
 * Keeps the TreeListView's expansion column wide enough for its indentation by setting its width
 * to BaseWidth + IndentIncrement × ExpandedLevels. Listeners on ExpansionColumnIndex and
 * IndentIncrement, plus changes to the column collection, re-resolve the column or recompute its
 * width. Changes to the item collection schedule one deferred dispatcher pass that walks the
 * expanded tree and counts the deepest expanded level. When the user resizes the column to a pixel
 * width, the handler subtracts the indentation back out into BaseWidth. This means later changes
 * in depth grow or shrink the column from the user's chosen base.
 */
using System.Collections.Specialized;
using System.ComponentModel;
using System.Windows;
using ActiproSoftware.Windows.Controls.Grids;
using Microsoft.Xaml.Behaviors;
using WelvoTec.Shared;
using WelvoTec.UI.Core.Common;

namespace WelvoTec.UI.Core.Behaviors;

[System.Diagnostics.CodeAnalysis.SuppressMessage(
	"Performance",
	"CA1805:Do not initialize unnecessarily",
	Justification = "Explicit initialization of DependencyProperty defaults to avoid unnecessary property change invocations.",
	Scope = "member",
	Target = "~F:WelvoTec.UI.Core.Behaviors.ExpansionColumnAutoWidthBehavior.BaseWidthProperty")]
[System.Diagnostics.CodeAnalysis.SuppressMessage(
	"Design",
	"CA1001:Types that own disposable fields should be disposable",
	Justification = "Cannot dispose managed resources in detached event.",
	Scope = "type",
	Target = "~T:WelvoTec.UI.Core.Behaviors.ExpansionColumnAutoWidthBehavior")]
internal class ExpansionColumnAutoWidthBehavior : Behavior<TreeListView>
{
	/// <summary>
	/// Each listener wraps a one-way binding to the control's property and raises ValueChanged when
	/// that property changes.
	/// </summary>
	private DependencyPropertyListener? expansionColumnIndexListener;
	private DependencyPropertyListener? indentIncrementListener;
	/// <summary>
	/// Set while a RefreshExpandedLevels call is queued, so that a burst of item changes causes
	/// only one tree walk.
	/// </summary>
	private bool expandedLevelsInvalidated;

	protected override void OnAttached()
	{
		base.OnAttached();

		expansionColumnIndexListener = new DependencyPropertyListener(AssociatedObject, TreeListView.ExpansionColumnIndexProperty);
		expansionColumnIndexListener.ValueChanged += ExpansionColumnIndexListener_ValueChanged;

		indentIncrementListener = new DependencyPropertyListener(AssociatedObject, TreeListView.IndentIncrementProperty);
		indentIncrementListener.ValueChanged += IndentIncrementListener_ValueChanged;

		AssociatedObject.Columns.CollectionChanged += AssociatedObject_ColumnsCollectionChanged;
		((INotifyCollectionChanged)AssociatedObject.Items).CollectionChanged += AssociatedObject_ItemsCollectionChanged;
		// Initial sync: resolves the column first, so the deferred level count has a column to
		// resize.
		RefreshExpansionColumn();
		InvalidateExpandedLevels();
	}

	protected override void OnDetaching()
	{
		base.OnDetaching();

		// Disposing clears the listener's binding, so no more ValueChanged events arrive.
		expansionColumnIndexListener?.Dispose();
		expansionColumnIndexListener = null;

		indentIncrementListener?.Dispose();
		indentIncrementListener = null;

		AssociatedObject.Columns.CollectionChanged -= AssociatedObject_ColumnsCollectionChanged;
		((INotifyCollectionChanged)AssociatedObject.Items).CollectionChanged -= AssociatedObject_ItemsCollectionChanged;
		// Clearing the read-only value runs ExpansionColumnChanged with a null new value, which
		// unhooks the width handler and resets the column to BaseWidth.
		ClearValue(ExpansionColumnPropertyKey);
		ClearValue(ExpandedLevelsPropertyKey);
	}

	private void RefreshExpansionColumn()
	{
		TreeListViewColumn? expansionColumn = null;

		if (AssociatedObject is not null)
		{
			int index = AssociatedObject.ExpansionColumnIndex;
			var columns = AssociatedObject.Columns;
			// An index outside the columns, such as -1, leaves ExpansionColumn null, and no column
			// is resized.
			if (columns is not null && index >= 0 && index < columns.Count)
			{
				expansionColumn = columns[index];
			}
		}

		ExpansionColumn = expansionColumn;
	}

	public TreeListViewColumn? ExpansionColumn
	{
		get => (TreeListViewColumn?)GetValue(ExpansionColumnProperty);
		private set => SetValue(ExpansionColumnPropertyKey, value);
	}

	private static readonly DependencyPropertyKey ExpansionColumnPropertyKey = DependencyProperty.RegisterReadOnly(
		nameof(ExpansionColumn),
		typeof(TreeListViewColumn),
		typeof(ExpansionColumnAutoWidthBehavior),
		new PropertyMetadata(null, ExpansionColumnChanged));

	public static readonly DependencyProperty ExpansionColumnProperty = ExpansionColumnPropertyKey.DependencyProperty;

	private static void ExpansionColumnChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
	{
		var behavior = (ExpansionColumnAutoWidthBehavior)d;

		if (e.OldValue is TreeListViewColumn oldValue)
		{
			// The old column is unhooked before its width is reset, so the reset does not feed
			// back into BaseWidth.
			PropertyChangedEventManager.RemoveHandler(oldValue, behavior.ExpansionColumn_WidthChanged, nameof(TreeListViewColumn.Width));
			oldValue.Width = new GridLength(Math.Max(0, behavior.BaseWidth));
		}

		if (e.NewValue is TreeListViewColumn newValue)
		{
			// Hooking before UpdateExpansionColumnWidth means the width it sets comes straight
			// back through ExpansionColumn_WidthChanged. That recomputes the same BaseWidth, so
			// the property system stops the cycle.
			PropertyChangedEventManager.AddHandler(newValue, behavior.ExpansionColumn_WidthChanged, nameof(TreeListViewColumn.Width));
			behavior.UpdateExpansionColumnWidth();
		}
	}

	private void ExpansionColumn_WidthChanged(object? sender, PropertyChangedEventArgs e)
	{
		var width = ExpansionColumn!.Width;
		// Only pixel widths are fed back; Auto or star widths leave BaseWidth unchanged.
		if (width.IsAbsolute)
		{
			// Example: IndentIncrement 16 and ExpandedLevels 3; the user drags the column to 200,
			// so BaseWidth becomes 200 − 48 = 152.
			BaseWidth = width.Value - AssociatedObject.IndentIncrement * ExpandedLevels;
		}
	}

	private void InvalidateExpandedLevels()
	{
		if (!expandedLevelsInvalidated)
		{
			// BeginInvoke runs the count after the current work on the dispatcher finishes, so all
			// queued item changes are already applied.
			Dispatcher.BeginInvoke(RefreshExpandedLevels);
			expandedLevelsInvalidated = true;
		}
	}

	private void RefreshExpandedLevels()
	{
		TreeListBoxItemAdapter? itemAdapter;
		ExpandedLevelsResult result;
		// Cleared before walking, so a change during the walk can queue a fresh pass.
		expandedLevelsInvalidated = false;

		result = new ExpandedLevelsResult();
		if (AssociatedObject is not null)
		{
			itemAdapter = AssociatedObject.ItemAdapter;
			object? rootItem = AssociatedObject.RootItem;
			if (itemAdapter is not null && rootItem is not null)
			{
				// With the root hidden, its children are the top level and start at level 0.
				var items = AssociatedObject.IsRootItemVisible
					? new object[] { rootItem }
					: itemAdapter.GetChildren(AssociatedObject, rootItem);
				foreach (var item in items)
				{
					if (item is not null)
					{
						// GetExpandedLevels does not recurse directly; it yields the calls for the
						// children, which Recursion.Execute runs.
						Recursion.Execute(() => GetExpandedLevels(AssociatedObject, itemAdapter, item, 0, result));
					}
				}
			}
		}

		ExpandedLevels = result.ExpandedLevels;
	}

	/// <summary>
	/// Records itemLevel + 1 when item is expanded and yields one call per non-null child at that
	/// deeper level. Example: an expanded root (level 0) with an expanded child (level 1) gives
	/// ExpandedLevels 2. A collapsed item adds nothing, and its subtree is skipped.
	/// </summary>
	private static IEnumerable<RecursiveCall> GetExpandedLevels(
		TreeListBox control,
		TreeListBoxItemAdapter itemAdapter,
		object item,
		int itemLevel,
		ExpandedLevelsResult result)
	{
		if (itemAdapter.GetIsExpanded(control, item))
		{
			int expandedLevels = itemLevel + 1;

			if (expandedLevels > result.ExpandedLevels)
			{
				result.ExpandedLevels = expandedLevels;
			}

			foreach (object child in itemAdapter.GetChildren(control, item))
			{
				if (child is not null)
				{
					yield return () => GetExpandedLevels(control, itemAdapter, child, expandedLevels, result);
				}
			}
		}
	}

	/// <summary>
	/// One mutable instance is shared by every yielded call, so the running maximum survives across
	/// them.
	/// </summary>
	private class ExpandedLevelsResult
	{
		public int ExpandedLevels { get; set; }
	}

	public int ExpandedLevels
	{
		get => (int)GetValue(ExpandedLevelsProperty);
		private set => SetValue(ExpandedLevelsPropertyKey, value);
	}

	private static readonly DependencyPropertyKey ExpandedLevelsPropertyKey = DependencyProperty.RegisterReadOnly(
		nameof(ExpandedLevels),
		typeof(int),
		typeof(ExpansionColumnAutoWidthBehavior),
		new PropertyMetadata(0, ExpandedLevelsChanged));

	public static readonly DependencyProperty ExpandedLevelsProperty = ExpandedLevelsPropertyKey.DependencyProperty;

	private static void ExpandedLevelsChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
	{
		var behavior = (ExpansionColumnAutoWidthBehavior)d;
		behavior.UpdateExpansionColumnWidth();
	}

	private void UpdateExpansionColumnWidth()
	{
		if (AssociatedObject is not null && ExpansionColumn is not null)
		{
			// Example: BaseWidth 100, IndentIncrement 16 and ExpandedLevels 3 give 148; a negative
			// sum is clamped to 0.
			var width = BaseWidth + AssociatedObject.IndentIncrement * ExpandedLevels;
			ExpansionColumn.Width = new GridLength(Math.Max(0, width));
		}
	}

	private void ExpansionColumnIndexListener_ValueChanged(object? sender, EventArgs e)
	{
		RefreshExpansionColumn();
	}

	private void IndentIncrementListener_ValueChanged(object? sender, EventArgs e)
	{
		UpdateExpansionColumnWidth();
	}

	private void AssociatedObject_ColumnsCollectionChanged(object? sender, NotifyCollectionChangedEventArgs e)
	{
		RefreshExpansionColumn();
	}

	private void AssociatedObject_ItemsCollectionChanged(object? sender, NotifyCollectionChangedEventArgs e)
	{
		InvalidateExpandedLevels();
	}

	public double BaseWidth
	{
		get => (double)GetValue(BaseWidthProperty);
		set => SetValue(BaseWidthProperty, value);
	}

	/// <summary>
	/// Default 0, so without a set value the column is exactly as wide as its indentation.
	/// </summary>
	public static readonly DependencyProperty BaseWidthProperty = DependencyProperty.Register(
		nameof(BaseWidth),
		typeof(double),
		typeof(ExpansionColumnAutoWidthBehavior),
		new PropertyMetadata(0.0, BaseWidthChanged));

	private static void BaseWidthChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
	{
		var behavior = (ExpansionColumnAutoWidthBehavior)d;
		behavior.UpdateExpansionColumnWidth();
	}
}
