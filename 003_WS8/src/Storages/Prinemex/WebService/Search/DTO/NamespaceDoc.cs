namespace Prinemex.WebService.Search.DTO
{
    /// <summary>
    /// A class for documentation purposes only
    /// </summary>
    internal class NamespaceDoc
    {
    }
}
