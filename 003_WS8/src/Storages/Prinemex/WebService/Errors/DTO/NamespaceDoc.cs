namespace Prinemex.WebService.Errors.DTO
{
    /// <summary>
    /// A class for documentation purposes only
    /// </summary>
    internal class NamespaceDoc
    {
    }
}
