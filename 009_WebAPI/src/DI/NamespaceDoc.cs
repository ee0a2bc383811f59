namespace Prinemex.WebService.WebAPI.DI
{
    /// <summary>
    /// Contains the dependency injection classes.
    /// </summary>
    internal class NamespaceDoc
    {
    }
}
