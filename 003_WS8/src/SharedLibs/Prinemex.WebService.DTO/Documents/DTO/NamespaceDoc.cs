namespace Prinemex.WebService.Documents.DTO
{
    /// <summary>
    /// This DocumentationNamespace class provides namespace level documentation only.
    /// </summary>
    internal class NamespaceDoc
    {
    }
}
