namespace Prinemex.WebService.ObjectTypes.DTO
{
    /// <summary>
    /// A class for documentation purposes only
    /// </summary>
    internal class NamespaceDoc
    {
    }
}
