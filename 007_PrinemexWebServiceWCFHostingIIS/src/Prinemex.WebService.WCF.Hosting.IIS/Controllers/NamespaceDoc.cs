namespace Prinemex.WebService.WCF.Hosting.IIS.Controllers
{
    /// <summary>
    /// The Controllers namespace contains all API web controllers.
    /// </summary>
    internal class NamespaceDoc
    {
    }
}
