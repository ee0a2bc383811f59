namespace Prinemex.WebService.Documents.HtmlPreview.DTO.Impl
{
    /// <summary>
    /// Namespace documentation.
    /// </summary>
    internal class NamespaceDoc
    {
    }
}
