namespace Prinemex.WebService.SystemDetails.Impl
{
    internal class NamespaceDoc
    {
    }
}
