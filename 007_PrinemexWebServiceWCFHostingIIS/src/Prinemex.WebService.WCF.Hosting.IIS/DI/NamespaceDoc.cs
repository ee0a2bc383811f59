namespace Prinemex.WebService.WCF.Hosting.IIS.DI
{
    /// <summary>
    /// The DI namespace contains the dependency injection setup code.
    /// 
    /// This project uses the composition root pattern for DI.
    /// </summary>
    internal class NamespaceDoc
    {
    }
}
