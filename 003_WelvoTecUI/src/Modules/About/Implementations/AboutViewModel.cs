using System.Threading.Tasks;
using CommunityToolkit.Mvvm.Input;
using WelvoTec.UI.Core.Mvvm;
using WelvoTec.UI.Core.Services.Interfaces;
using WelvoTec.UI.Modules.About.Interfaces;
using WelvoTec.UI.Modules.Activation.Interfaces;
using WelvoTec.Web.Client.Licensing;

namespace WelvoTec.UI.Modules.About.Implementations;

/// <summary>
/// Represents a view model that can display information about the product.
/// </summary>
/// <seealso cref="DialogViewModel" />
/// <seealso cref="IAboutViewModel" />
internal partial class AboutViewModel : DialogViewModel, IAboutViewModel
{
	/// <summary>
	/// The product information service.
	/// </summary>
	private readonly IProductInfo productInfo;

	/// <summary>
	/// The activation service.
	/// </summary>
	private readonly IActivationService activationService;

	/// <summary>
	/// The browser service.
	/// </summary>
	private readonly IBrowserService browserService;

	/// <summary>
	/// Initializes a new instance of the <see cref="AboutViewModel"/> class.
	/// </summary>
	/// <param name="windowSettings">The window settings.</param>
	/// <param name="productInfo">The product information service.</param>
	/// <param name="activationService">The activation service.</param>
	/// <param name="browserService">The browser service.</param>
	/// <exception cref="ArgumentNullException">
	/// Thrown when any parameter is <see langword="null" />.
	/// </exception>
	public AboutViewModel(IAboutDialogSettings windowSettings, IProductInfo productInfo, IActivationService activationService, IBrowserService browserService)
		: base(windowSettings)
	{
		this.productInfo = productInfo ?? throw new ArgumentNullException(nameof(productInfo));
		this.activationService = activationService ?? throw new ArgumentNullException(nameof(activationService));
		this.browserService = browserService ?? throw new ArgumentNullException(nameof(browserService));

		// The title is set once here; it is not refreshed later.
		this.Title = Strings.AboutProduct;
	}

	/// <inheritdoc />
	public string ProductName => this.productInfo.Title;

	/// <inheritdoc />
	public string Version => this.productInfo.Version.ToString(3);

	/// <inheritdoc />
	public string ReleaseTime => this.productInfo.ReleaseTime.ToLocalTime().ToString("D");

	/// <inheritdoc />
	public string? License => this.activationService.LicenseType?.ToLicenseName();

	/// <inheritdoc />
	public string Copyright => string.Format(Strings.Copyright, this.productInfo.ReleaseTime.Year);

	/// <summary>
	/// Called when the user clicks the 'OK' button.
	/// </summary>
	[RelayCommand]
	private void OnOk() => this.Close(true);

	/// <summary>
	/// Called when the user clicks the 'View License Terms' button.
	/// </summary>
	/// <returns>
	/// A task that represents the asynchronous operation.
	/// </returns>
	[RelayCommand]
	private async Task OnViewLicenseTermsAsync()
	{
		await this.browserService.OpenUrlAsync(Urls.Eula);
	}
}
