namespace Prinemex.WebService.Indexing.DTO
{
    /// <summary>
    /// A class for documentation purposes only
    /// </summary>
    internal class NamespaceDoc
    {
    }
}
