using System;
using System.ServiceModel;
using System.ServiceModel.Activation;
using Prinemex.WebService.Logging;
using Prinemex.WebService.WCF.Hosting.IIS.DI;

namespace Prinemex.WebService.WCF.Hosting.IIS.PlugIns
{
  /// <summary>
  /// Factory to create a PlugIn-Service-Endpoint
  /// </summary>
  public class PlugInServiceHostFactory : ServiceHostFactory
  {
    /// <summary>
    /// create a servicehost instance for the provider service type
    /// </summary>
    /// <param name="serviceType"></param>
    /// <param name="baseAddresses"></param>
    /// <returns></returns>
    protected override ServiceHost CreateServiceHost(Type serviceType, Uri[] baseAddresses)
    {
      ServiceInitialization.Logger.Write(string.Empty, LogLevel.Info);
      ServiceInitialization.Logger.Write("*************************************************************", LogLevel.Info);
      // This line is Trace while the banner is Info, so at Info level the stars appear without the
      // type name.
      ServiceInitialization.Logger.Write(string.Format("Create PlugIn ServiceHost for type {0}", serviceType), LogLevel.Trace);
      ServiceInitialization.Logger.Write("*************************************************************", LogLevel.Info);
      // Uses the container built by ServiceInitialization.Initialize, so hosts must only be
      // created after initialization has run.
      return new PlugInServiceHost(ServiceInitialization.Container, serviceType, baseAddresses);
    }

    /// <summary>
    /// create a servicehost instance for the provider service type named in the .svc file
    /// (Mono's base implementation of this overload throws NotImplementedException)
    /// </summary>
    /// <param name="constructorString">the service type name</param>
    /// <param name="baseAddresses"></param>
    /// <returns></returns>
    public override ServiceHostBase CreateServiceHost(string constructorString, Uri[] baseAddresses)
    {
      // Turns the .svc type name into a Type so both overloads build the same PlugInServiceHost.
      return CreateServiceHost(UnityServiceHostFactory.ResolveServiceType(constructorString), baseAddresses);
    }
  }
}
