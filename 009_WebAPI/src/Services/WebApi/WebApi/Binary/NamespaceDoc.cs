namespace Prinemex.WebService.WebAPI.Binary
{
    /// <summary>
    /// The WebApi.Binary namespace is used for all functionalities related to webapi stream handling.
    /// </summary>
    internal class NamespaceDoc
    {
    }
}
