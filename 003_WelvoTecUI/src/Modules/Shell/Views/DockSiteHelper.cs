/*
 * Saves the dock site's tool-window layout to a string and restores it. Restoring also opens
 * default-open tool windows that the layout did not cover, in Index order. Without a saved layout
 * it sizes the first vertical split container. GetView and GetViewModel reach a view model by
 * casting DataContext from window to view to view model.
 */
using ActiproSoftware.Windows.Controls.Docking;
using ActiproSoftware.Windows.Controls.Docking.Serialization;
using ActiproSoftware.Windows.Media;
using WelvoTec.UI.Core.Mvvm.Docking;

namespace WelvoTec.UI.Modules.Shell.Views;

static class DockSiteHelper
{
	public static string SaveLayout(DockSite dockSite, DockSiteLayoutSerializer serializer)
	{
		ArgumentNullException.ThrowIfNull(dockSite);
		ArgumentNullException.ThrowIfNull(serializer);
		return serializer.SaveToString(dockSite);
	}

	public static void LoadLayout(DockSite dockSite, DockSiteLayoutSerializer serializer, string? layout)
	{
		ArgumentNullException.ThrowIfNull(dockSite);
		ArgumentNullException.ThrowIfNull(serializer);

		// Filled by the DockingWindowDeserializing handler while LoadFromString runs. It stays
		// empty when the layout is null or empty, so every default-open tool window is then
		// opened.
		var deserializedWindows = new HashSet<DockingWindow>();
		EventHandler<DockingWindowDeserializingEventArgs> deserializingHandler = (s, e) => deserializedWindows.Add(e.Window);

		if (!string.IsNullOrEmpty(layout))
		{
			serializer.DockingWindowDeserializing += deserializingHandler;

			try
			{
				serializer.LoadFromString(layout, dockSite);
			}
			finally
			{
				// Detached in finally because the serializer outlives this call, so a later load
				// must not add to this set.
				serializer.DockingWindowDeserializing -= deserializingHandler;
			}
		}

		// Windows restored from the layout keep their saved open state. GetViewModel throws on the
		// cast if a tool window's DataContext is not a DockingView holding an IDockingViewModel.
		foreach (var vm in dockSite.ToolWindows.Except(deserializedWindows).Select(GetViewModel).Where(vm => vm.IsOpenByDefault).OrderBy(vm => vm.Index))
		{
			vm.IsOpen = true;
		}

		if (string.IsNullOrEmpty(layout))
		{
			SetInitialSlotSizes(dockSite);
		}
	}

	/// <summary>
	/// Gets the view associated with the specified <see cref="DockingWindow"/>.
	/// </summary>
	/// <param name="window">The <see cref="DockingWindow"/>.</param>
	/// <returns>The <see cref="DockingView"/>.</returns>
	public static DockingView GetView(DockingWindow window)
	{
		ArgumentNullException.ThrowIfNull(window);
		return (DockingView)window.DataContext;
	}

	/// <summary>
	/// Gets the view model associated with the specified <see cref="DockingView"/>.
	/// </summary>
	/// <param name="view">The <see cref="DockingView"/>.</param>
	/// <returns>The <see cref="IDockingViewModel"/>.</returns>
	public static IDockingViewModel GetViewModel(DockingView view)
	{
		ArgumentNullException.ThrowIfNull(view);
		return (IDockingViewModel)view.DataContext;
	}

	/// <summary>
	/// Gets the view model associated with the specified <see cref="DockingWindow"/>.
	/// </summary>
	/// <param name="window">The <see cref="DockingWindow"/>.</param>
	/// <returns>The <see cref="IDockingViewModel"/>.</returns>
	public static IDockingViewModel GetViewModel(DockingWindow window)
	{
		ArgumentNullException.ThrowIfNull(window);
		return GetViewModel(GetView(window));
	}

	private static void SetInitialSlotSizes(DockSite dockSite)
	{
		// Forces a layout pass so that ActualHeight is measured before the fractions are computed.
		dockSite.UpdateLayout();

		var firstVerticalSplitContainer = dockSite.GetAllDescendants<SplitContainer>().FirstOrDefault(container => container.Orientation == System.Windows.Controls.Orientation.Vertical);
		if (firstVerticalSplitContainer == null)
		{
			return;
		}

		var actualHeight = firstVerticalSplitContainer.ActualHeight;
		if (actualHeight <= 0)
		{
			return;
		}

		// The first slot gets 18%, clamped to between 120 and 180 units of the container height.
		// At a height of 1000 it stays 0.18, at 500 it becomes 0.24, and at 100 it becomes 1.2,
		// which the check below rejects.
		var minWidth = 120d / actualHeight;
		var maxWidth = 180d / actualHeight;
		var width = 0.18;
		if (width < minWidth)
		{
			width = minWidth;
		}
		else if (width > maxWidth)
		{
			width = maxWidth;
		}

		if (width >= 1)
		{
			return;
		}

		// The rest is split evenly; for example, 0.18 leaves 0.41 for each of the other two slots.
		var halfSpace = (1 - width) / 2;
		firstVerticalSplitContainer.ResizeSlots([width, halfSpace, halfSpace]);
	}
}
