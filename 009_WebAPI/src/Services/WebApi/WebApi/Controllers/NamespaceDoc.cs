namespace Prinemex.WebService.WebAPI.Controllers
{
    /// <summary>
    /// The WebApi.Controllers namespace is used for general API endpoints on the System resource.
    /// </summary>
    internal class NamespaceDoc
    {
    }
}
