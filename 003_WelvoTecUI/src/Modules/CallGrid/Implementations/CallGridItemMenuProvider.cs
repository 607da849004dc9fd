using ActiproSoftware.Windows.Controls.Bars.Mvvm;
using ActiproSoftware.Windows.Extensions;
using WelvoTec.Foundation.Data.Reading;
using WelvoTec.UI.Core.Mvvm;
using WelvoTec.UI.Core.Services.Interfaces;
using WelvoTec.UI.Modules.CallGrid.Interfaces;
using WelvoTec.UI.Modules.CallGrid.Views;
using WelvoTec.UI.Modules.TreeList.Implementations;
using WelvoTec.UI.Modules.TreeList.Interfaces;

namespace WelvoTec.UI.Modules.CallGrid.Implementations;

/// <summary>
/// Implements an <see cref="TreeListItemMenuProvider" /> for <see cref="CallGridItem" /> instances.
/// </summary>
internal class CallGridItemMenuProvider(IImageService imageService)
	: TreeListItemMenuProvider(imageService)
{
	/// <summary>
	/// Gets or sets whether the view call contexts command is present (default is true).
	/// </summary>
	public bool HasViewCallContexts { get; set; } = true;

	/// <summary>
	/// Populates the menu.
	/// </summary>
	/// <param name="menu">
	/// The <see cref="IContextMenuViewModel"/> to populate.
	/// </param>
	/// <param name="item">
	/// The <see cref="ITreeListItem"/> that was right-clicked.
	/// </param>
	protected override void PopulateMenu(IContextMenuViewModel menu, ITreeListItem item)
	{
		// Base items are added first so the custom items below can be placed ahead of them.
		base.PopulateMenu(menu, item);

		var list = new List<object>();

		// View Call Contexts

		if (HasViewCallContexts && item is ICallCallGridItem callGridItem)
		{
			// Only call rows support call contexts, and the entry can be switched off through
			// HasViewCallContexts.
			list.Add(new BarButtonViewModel(nameof(CallCallGridItem.ViewCallContexts), Strings.ViewCallContexts, callGridItem.ViewCallContextsCommand)
			{
				Description = Strings.ViewCallContextsDescription,
				SmallImageSource = GetImage(CallResourceKeys.ViewCallContextsIcon)
			});
		}

		// View Exceptions
		
		if (item is ICallGridItem gridItem 
		    && gridItem.ExceptionThrowCount is not null 
		    && gridItem.ExceptionThrowCount.Value > 0)
		{
			// The exceptions entry only appears when at least one exception was thrown; null or
			// zero hides it.
			list.Add(new BarButtonViewModel(nameof(CallGridItem.ViewExceptions), Strings.ViewExceptions, gridItem.ViewExceptionsCommand)
			{
				Description = Strings.ViewExceptionsDescription,
				SmallImageSource = GetImage(CallResourceKeys.ViewExceptionsIcon)
			});
		}

		// Insert custom menu items

		if (list.Count > 0)
		{
			if (menu.Items.Count > 0)
			{
				// The separator goes at the end of the custom group, splitting it from the base
				// items that follow.
				list.Add(new BarSeparatorViewModel());
			}

			// Custom items go to the top of the menu, above whatever the base populated.
			menu.Items.InsertRange(0, list);
		}
	}
}
