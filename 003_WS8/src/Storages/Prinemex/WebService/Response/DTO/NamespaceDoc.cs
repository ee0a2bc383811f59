namespace Prinemex.WebService.Response.DTO
{
    /// <summary>
    /// A class for documentation purposes only
    /// </summary>
    internal class NamespaceDoc
    {
    }
}
