/*
 * Hosts the dock site and restores its tool-window layout from view settings once
 * ModulesInitializedMessage arrives. On closing it sends ShellClosingMessage and writes the
 * current layout back.
 */
using ActiproSoftware.Windows.Controls.Docking;
using ActiproSoftware.Windows.Controls.Docking.Serialization;
using ActiproSoftware.Windows.Media;
using CommunityToolkit.Mvvm.Messaging;
using WelvoTec.UI.Core.Mvvm;
using WelvoTec.UI.Core.Mvvm.Docking;
using WelvoTec.UI.Core.Messages;
using WelvoTec.UI.Modules.Shell.Interfaces;
using WelvoTec.UI.Modules.Shell.Messages;

namespace WelvoTec.UI.Modules.Shell.Views;

partial class ShellView : WindowView, IRecipient<ModulesInitializedMessage>
{
	/// <summary>
	/// One static serializer is shared by every ShellView and saves and loads tool windows only.
	/// </summary>
	private static readonly DockSiteLayoutSerializer dockSiteLayoutSerializer = new()
	{
		SerializationBehavior = DockSiteSerializationBehavior.ToolWindowsOnly
	};

	/// <summary>
	/// Null only when the parameterless constructor is used, because the other constructor rejects
	/// null.
	/// </summary>
	private readonly IShellViewSettings? viewSettings;
	private readonly IMessenger? messenger;

	public ShellView()
	{
		InitializeComponent();
	}

	public ShellView(IShellViewModel viewModel, IShellViewSettings? viewSettings, IMessenger messenger)
		: this()
	{
		DataContext = viewModel ?? throw new ArgumentNullException(nameof(viewModel));
		this.viewSettings = viewSettings ?? throw new ArgumentNullException(nameof(viewSettings));
		this.messenger = messenger ?? throw new ArgumentNullException(nameof(messenger));

		messenger.Register<ModulesInitializedMessage>(this);
	}

	public void Receive(ModulesInitializedMessage message)
	{
		DockSiteHelper.LoadLayout(dockSite, dockSiteLayoutSerializer, viewSettings?.DockSiteLayout);
	}

	public override void OnClosing()
	{
		base.OnClosing();

		// Sent synchronously before the layout is captured, so recipients run while the dock site
		// is unchanged.
		messenger?.Send(new ShellClosingMessage());

		if (viewSettings != null)
		{
			viewSettings.DockSiteLayout = DockSiteHelper.SaveLayout(dockSite, dockSiteLayoutSerializer);
		}
	}
}
