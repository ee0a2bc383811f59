namespace Prinemex.WebService.WebAPI.Exceptions
{
    /// <summary>
    /// the web service exceptions.
    /// </summary>
    internal class NamespaceDoc
    {
    }
}
