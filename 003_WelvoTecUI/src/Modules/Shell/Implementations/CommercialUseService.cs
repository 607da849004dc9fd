using ActiproSoftware.Windows.Extensions;
using WelvoTec.UI.Modules.Shell.Interfaces;

namespace WelvoTec.UI.Modules.Shell.Implementations;

class CommercialUseService : ICommercialUseService
{
	/// <summary>
	/// A heuristic, not a licence check. A domain name that differs from the machine name is taken
	/// to mean a domain account.
	/// </summary>
	public bool IsCommercialUse()
	{
		// Use weekdays between 8 am and 5 pm local time with a domain account as an indication of commercial use

		var now = DateTime.Now;
		var hour = now.Hour;
		return hour is >= 8 and < 17 && !now.IsWeekend() && Environment.UserDomainName != Environment.MachineName;
	}
}
