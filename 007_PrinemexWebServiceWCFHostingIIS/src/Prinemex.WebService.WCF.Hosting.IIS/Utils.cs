/*
 * Forwards a virtual path to HostingEnvironment.MapPath and returns the physical path it maps to.
 */
using System.Runtime.CompilerServices;
using System.Web.Hosting;

namespace Prinemex.WebService.WCF.Hosting.IIS
{
    internal static class Utils
    {
        public static string MapPath(string virtualPath)
        {
            return HostingEnvironment.MapPath(virtualPath);
        }
    }
}
