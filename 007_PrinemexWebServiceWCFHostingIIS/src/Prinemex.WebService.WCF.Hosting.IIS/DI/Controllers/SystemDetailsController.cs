/*
 * Declares an empty controller class with no members or behavior.
 */
using Unity;
using Prinemex.WebService.WCF.Service;

namespace Prinemex.WebService.WCF.Hosting.IIS.DI.Controllers
{
	public class SystemDetailsController
	{
    }
}
