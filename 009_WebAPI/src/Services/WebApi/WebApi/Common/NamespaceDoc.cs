namespace Prinemex.WebService.WebAPI.Common
{
    /// <summary>
    /// The WebApi.Common namespace is used for common constants and utilities.
    /// </summary>
    internal class NamespaceDoc
    {
    }
}
