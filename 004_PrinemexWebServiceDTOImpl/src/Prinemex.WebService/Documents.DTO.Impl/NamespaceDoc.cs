namespace Prinemex.WebService.Documents.DTO.Impl
{
    /// <summary>
    /// Namespace documentation.
    /// </summary>
    internal class NamespaceDoc
    {
    }
}
