namespace Prinemex.WebService.WCF.Hosting.IIS.Authentication
{
    /// <summary>
    /// The Authentication namespace contains all classes for user authentication.
    /// </summary>
    internal class NamespaceDoc
    {
    }
}
