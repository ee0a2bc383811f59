namespace Prinemex.WebService.Directories.DTO
{
    /// <summary>
    /// This DocumentationNamespace class provides namespace level documentation only.
    /// </summary>
    internal class NamespaceDoc
    {
    }
}
