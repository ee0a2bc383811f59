namespace Prinemex.WebService.ChoiceLists.DTO
{
    /// <summary>
    /// This DocumentationNamespace class provides namespace level documentation only.
    /// </summary>
    internal class NamespaceDoc
    {
    }
}
