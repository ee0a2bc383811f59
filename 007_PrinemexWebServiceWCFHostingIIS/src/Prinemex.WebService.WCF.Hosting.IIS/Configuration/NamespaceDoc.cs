/*
 * Empty class that only carries documentation for the Configuration namespace.
 */
namespace Prinemex.WebService.WCF.Hosting.IIS.Configuration
{
    internal class NamespaceDoc
    {
    }
}
