namespace Prinemex.WebService.Documents.HtmlPreview.DTO
{
    /// <summary>
    /// This DocumentationNamespace class provides namespace level documentation only.
    /// </summary>
    class NamespaceDoc
    {
    }

}
