using System.Collections.ObjectModel;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using CommunityToolkit.Mvvm.Messaging;
using WelvoTec.Foundation.Common;
using WelvoTec.UI.Modules.CallGrid.Views;
using WelvoTec.UI.Modules.ExceptionList.Messages;
using WelvoTec.UI.Modules.CallGrid.Interfaces;
using WelvoTec.UI.Modules.TreeList.Implementations;
using WelvoTec.UI.Modules.TreeList.Interfaces;

namespace WelvoTec.UI.Modules.CallGrid.Implementations;

/// <summary>
/// Implements a tree list item for calls displayed in a call grid.
/// </summary>
internal abstract partial class CallGridItem
	: TreeListItem, ICallGridItem
{
	#region Constructors

	/// <summary>
	/// Initializes a new instance of the <see cref="CallGridItem" /> class.
	/// </summary>
	protected CallGridItem(ICallGridTree tree, TreeListItemOptions options)
		: base(tree, options)
	{
	}

	#endregion

	#region Properties

	/// <summary>
	/// Gets the containing call grid tree.
	/// </summary>
	public new ICallGridTree Tree => (ICallGridTree)base.Tree;

	#endregion

	#region ICallGridItem Implementation

	/// <summary>
	/// Gets or sets the time the call took (excluding child calls).
	/// </summary>
	[ObservableProperty]
	public partial ProfilerTimeSpan? TimeWithoutChildren { get; set; }

	/// <summary>
	/// Gets or sets the time the call took (including child calls).
	/// </summary>
	[ObservableProperty]
	public partial ProfilerTimeSpan? TimeWithChildren { get; set; }

	/// <summary>
	/// Gets or sets the HitCount.
	/// </summary>
	[ObservableProperty]
	public partial double? HitCount { get; set; }

	/// <summary>
	/// Gets or sets the ExceptionThrowCount.
	/// </summary>
	[ObservableProperty]
	public partial double? ExceptionThrowCount { get; set; }

	/// <summary>
	/// Requests that the call exceptions be viewed.
	/// </summary>
	[RelayCommand]
	public void ViewExceptions()
		=> Tree.Messenger.Send(new ViewExceptionsMessage(ShortName, Tree.Database, this.GetNodeIds()));

	#endregion

	#region Ancestor Implementations

	/// <summary>
	/// Gets the Search Text.
	/// </summary>
	public override string SearchText => Name;

	/// <summary>
	/// Creates the icons associated with the item.
	/// </summary>
	/// <returns>
	/// The icons associated with the item.
	/// </returns>
	protected override IEnumerable<ITreeListIcon> CreateIcons()
	{
		// Exception icons are prepended so they appear ahead of the base item icons.
		var icons = base.CreateIcons();

		// A null count means no exception statistic was filled in, so no exception icon is shown;
		// a zero count still asks the service for icons.
		if (ExceptionThrowCount is not null)
		{
			icons = Tree.CallIconService.GetExceptionIcons(ExceptionThrowCount.Value).Concat(icons);
		}

		return icons;
	}

	#endregion

	#region Partial Methods

	/// <summary>
	/// Raised when the <see cref="TimeWithChildren"/> property changed.
	/// </summary>
	partial void OnTimeWithChildrenChanged(ProfilerTimeSpan? value)
		=> OnTimeWithChildrenChanged();

	/// <summary>
	/// Raised when the <see cref="ExceptionThrowCount"/> property changed.
	/// </summary>
	partial void OnExceptionThrowCountChanged(double? value)
		=> InvalidateIcons();

	/// <summary>
	/// Raised after the <see cref="TimeWithChildren"/> property is changed.
	/// </summary>
	protected virtual void OnTimeWithChildrenChanged()
	{
	}

	#endregion

	#region ICallGridItem Implementation

	/// <summary>
	/// Gets the Name.
	/// </summary>
	public abstract string Name { get; }

	/// <summary>
	/// Gets the Namespace.
	/// </summary>
	public abstract string Namespace { get; }

	/// <summary>
	/// Gets the Short Name.
	/// </summary>
	public abstract string ShortName { get; }

	/// <summary>
	/// Gets the RecursiveNodeIds.
	/// </summary>
	public IList<long> RecursiveNodeIds { get; } = new ObservableCollection<long>();

	/// <summary>
	/// Gets the NonRecursiveNodeIds.
	/// </summary>
	public IList<long> NonRecursiveNodeIds { get; } = new ObservableCollection<long>();

	#endregion
}
