using WelvoTec.UI.Core.Services.Interfaces;
using WelvoTec.UI.Modules.About.Interfaces;
using WelvoTec.UI.Modules.About.Views;

namespace WelvoTec.UI.Modules.About.Implementations;

/// <summary>
/// Represents a custom about service.
/// </summary>
/// <seealso cref="IAboutService" />
internal class AboutService : IAboutService
{
	/// <summary>
	/// The dialog service.
	/// </summary>
	private readonly IDialogService dialogService;

	/// <summary>
	/// The about dialog factory.
	/// </summary>
	private readonly Func<AboutView> aboutViewFactory;

	/// <summary>
	/// Initializes a new instance of the <see cref="AboutService"/> class.
	/// </summary>
	/// <param name="dialogService">The dialog service.</param>
	/// <param name="aboutViewFactory">The about dialog factory.</param>
	/// <exception cref="ArgumentNullException">
	/// Thrown when any parameter is <see langword="null" />.
	/// </exception>
	public AboutService(IDialogService dialogService, Func<AboutView> aboutViewFactory)
	{
		this.dialogService = dialogService ?? throw new ArgumentNullException(nameof(dialogService));
		this.aboutViewFactory = aboutViewFactory ?? throw new ArgumentNullException(nameof(aboutViewFactory));
	}

	/// <inheritdoc />
	public async Task ShowAboutAsync(CancellationToken cancellationToken = default)
	{
		// A new view is created for each call, because the Func factory resolves a transient view
		// every time.
		AboutView view = this.aboutViewFactory();
		// Whether this returns on open or on close depends on the dialog service.
		await this.dialogService.ShowDialogAsync(view, cancellationToken);
	}
}
