namespace Prinemex.WebService.Documents.HtmlPreview.Impl
{
    /// <summary>
    /// <remarks>Note: It is required to change the 'Module'
    /// in the module file from Private to Public if using Option Private</remarks>
    /// </summary>
    internal class NamespaceDoc
    {
    }
}
