using System.ComponentModel;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using CommunityToolkit.Mvvm.Messaging;
using WelvoTec.Foundation.Data.Calls;
using WelvoTec.UI.Core.Helpers;
using WelvoTec.UI.Modules.CallContext.Messages;
using WelvoTec.UI.Modules.CallGrid.Interfaces;
using WelvoTec.UI.Modules.TreeList.Implementations;
using WelvoTec.UI.Modules.TreeList.Interfaces;

namespace WelvoTec.UI.Modules.CallGrid.Implementations;

/// <summary>
/// Implements a tree list item for calls displayed in a call grid.
/// </summary>
internal partial class CallCallGridItem
	: CallGridItem, ICallCallGridItem
{
	#region Fields

	/// <summary>
	/// The current children collection, if there are any.
	/// </summary>
	private readonly TreeListChildrenCollection? children;

	/// <summary>
	/// The current call strings that apply.
	/// </summary>
	private ICallStrings? callStrings;

	#endregion

	#region Constructors

	/// <summary>
	/// Initializes a new instance of the <see cref="CallCallGridItem" /> class.
	/// </summary>
	protected CallCallGridItem(ICallGridTree tree, TreeListItemOptions options)
		: base(tree, options)
	{
		// The tree outlives this item, so this subscription keeps the item reachable until the
		// tree's event is cleared.
		tree.PropertyChanged += Tree_PropertyChanged;
	}

	/// <summary>
	/// Initializes a new instance of the <see cref="CallCallGridItem" /> class.
	/// </summary>
	public CallCallGridItem(ICallGridTree tree)
		: this(tree, TreeListItemOptions.None)
	{ }

	/// <summary>
	/// Initializes a new instance of the <see cref="CallCallGridItem" /> class.
	/// </summary>
	public CallCallGridItem(ICallGridTree tree, TreeListChildrenCollection children)
		: this(tree, TreeListItemOptions.CanHaveChildren)
	{
		// Passing null here would leave the item flagged as able to have children while Children
		// falls back to an empty array.
		ArgumentNullException.ThrowIfNull(children);

		this.children = children;
	}

	/// <summary>
	/// Initializes a new instance of the <see cref="CallCallGridItem" /> class.
	/// </summary>
	public CallCallGridItem(ICallGridTree tree, IEnumerable<ITreeListItem> children)
		: this(tree, TreeListItemOptions.CanHaveChildren)
	{
		ArgumentNullException.ThrowIfNull(children);

		// The enumerable is wrapped with this item as owner, so the children can refer back to
		// their parent.
		this.children = new StaticTreeListChildrenCollection(this, children);
	}

	#endregion

	#region ICallGridItem Implementation

	/// <summary>
	/// Gets the child items, if any.
	/// </summary>
	public override IList<ITreeListItem> Children => children ?? (IList<ITreeListItem>)Array.Empty<ITreeListItem>();

	#endregion

	#region Event Handlers

	/// <summary>
	/// Handles a PropertyChanged event from Tree.
	/// </summary>
	private void Tree_PropertyChanged(object? sender, PropertyChangedEventArgs e)
	{
		// Only the display language change matters here, because it is one of the three inputs to
		// the cached call strings.
		if (e.IsPropertyChanged(nameof(ICallGridTree.DisplayProgrammingLanguage)))
		{
			// The next read of Name or Namespace rebuilds the strings in the new language.
			InvalidateCallStrings();
		}
	}

	#endregion

	#region Partial Methods

	/// <summary>
	/// Raised when the <see cref="CallInfo"/> property changes.
	/// </summary>
	partial void OnCallInfoChanged(CallInfo value)
	{
		// Call icons depend on CallInfo, so they are rebuilt along with the strings.
		InvalidateIcons();
		InvalidateCallStrings();
	}

	/// <summary>
	/// Raised when the <see cref="StringOptions"/> property changes.
	/// </summary>
	partial void OnStringOptionsChanged(CallStringOptions value)
	{
		InvalidateCallStrings();
	}

	#endregion

	#region Methods

	/// <summary>
	/// Creates the icons associated with the item.
	/// </summary>
	/// <returns>
	/// The icons associated with the item.
	/// </returns>
	protected override IEnumerable<ITreeListIcon> CreateIcons()
	{
		// Call icons come before the base icons, which already put any exception icons in front of
		// their own.
		return
			Tree.CallIconService.GetCallIcons(CallInfo)
				.Concat(base.CreateIcons());
	}

	/// <summary>
	/// Invalidates the current strings.
	/// </summary>
	private void InvalidateCallStrings()
	{
		// Clearing the cache makes the next Name or Namespace read rebuild it lazily rather than
		// eagerly here.
		callStrings = null;

		// Both properties are raised so bound columns re-read them and trigger that rebuild.
		OnPropertyChanged(nameof(Name));
		OnPropertyChanged(nameof(Namespace));
	}

	#endregion

	#region ICallCallGridItem Implementation

	/// <summary>
	/// Gets or sets the call information.
	/// </summary>
	[ObservableProperty]
	public required partial CallInfo CallInfo { get; set; }

	/// <summary>
	/// Gets or sets the call string options.
	/// </summary>
	[ObservableProperty]
	public partial CallStringOptions StringOptions { get; set; }

	/// <summary>
	/// Requests that the call contexts be viewed.
	/// </summary>
	[RelayCommand]
	public void ViewCallContexts()
		=> Tree.Messenger.Send(new ViewCallContextsMessage(Tree.Database, CallInfo.CallKey));

	/// <summary>
	/// Gets the (fully formatted) call name.
	/// </summary>
	public override string Name => CallStrings.Name;

	/// <summary>
	/// Gets the (fully formatted) namespace.
	/// </summary>
	public override string Namespace => CallStrings.Namespace;

	/// <summary>
	/// Gets the Short Name.
	/// </summary>
	public override string ShortName => CallInfo.Name;

	/// <summary>
	/// Gets the call strings.
	/// </summary>
	private ICallStrings CallStrings
		=> callStrings ??= Tree.CallStringService.GetCallStrings(CallInfo, Tree.DisplayProgrammingLanguage, StringOptions);

	#endregion
}
