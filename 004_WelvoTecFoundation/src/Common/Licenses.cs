/*
 * Registers a fixed licensee and key with the Actipro license manager.
 */
using ActiproSoftware.Products;

namespace WelvoTec.Foundation.Common;

public static class Licenses
{
    public static void SetActiproLicense()
    {
        ActiproLicenseManager.RegisterLicense("Fenmelix GmbH", "<ACTIPRO_LICENSE_KEY>");
    }

}
