namespace Prinemex.WebService.WCF.Service.PlugIns
{
  /// <summary>
  /// A service that describes the endpoints the plug-in service host creates for it.
  /// </summary>
  public interface IServiceEndpointProvider
  {
    /// <summary>
    /// The settings of the service's endpoints.
    /// </summary>
    ServiceEndpointSettings ServiceEndpointSettings { get; }
  }
}
