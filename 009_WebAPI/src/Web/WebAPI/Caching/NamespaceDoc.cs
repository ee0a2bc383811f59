namespace Prinemex.WebService.WebAPI.Caching
{
    /// <summary>
    /// This namespace provides the http caching classes.
    /// </summary>
    internal class NamespaceDoc
    {
    }
}
