namespace Prinemex.WebService.Objects.DTO
{
    /// <summary>
    /// This DocumentationNamespace class provides namespace level documentation only.
    /// </summary>
    internal class NamespaceDoc
    {
    }
}
