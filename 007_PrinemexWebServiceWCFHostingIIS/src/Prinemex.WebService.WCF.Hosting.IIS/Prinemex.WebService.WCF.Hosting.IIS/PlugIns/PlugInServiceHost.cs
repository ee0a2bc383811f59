/*
 * Builds a WCF service host for a plug-in service type and gives it endpoints based on that
 * service's own endpoint settings. The constructor first replaces the metadata and debug service
 * behaviors. It then resolves the service from the shared ServiceInitialization.Container and,
 * only if the service implements IServiceEndpointProvider, adds one endpoint per implemented
 * contract and https or net.tcp base address. It also adds at most one metadata exchange endpoint
 * per scheme. Each added service endpoint gets authentication, validation and clean-up behaviors.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.ServiceModel.Description;
using Unity;
using Prinemex.WebService.WCF.Contracts;
using Prinemex.WebService.WCF.Hosting.IIS.Authentication;
using Prinemex.WebService.WCF.Hosting.IIS.DI;
using Prinemex.WebService.WCF.Hosting.IIS.Validation;
using Prinemex.WebService.WCF.Service.Behaviors;
using Prinemex.WebService.WCF.Service.PlugIns;

namespace Prinemex.WebService.WCF.Hosting.IIS.PlugIns
{
  /// <summary>
  /// Service-Host for Plug-In-Providers (webservices)
  /// </summary>
  public sealed class PlugInServiceHost : UnityServiceHost
  {
    #region Implementation

    /// <summary>
    /// Names of basicHttpBinding configurations passed to the BasicHttpBinding constructor, and
    /// GetHttpBindingMode picks one. HTTPS_BINDING also doubles as the https URI scheme matched in
    /// InitEndPoints.
    /// </summary>
    private const string HTTPS_BINDING = "https";
    private const string HTTPS_BINDING_MTOM = "httpsWithMtom";
    private const string HTTPS_BINDING_STREAM = "streamHttps";
    private const string HTTPS_BINDING_STREAM_MTOM = "streamHttpsWithMtom";

    #endregion Implementation

    #region C'tor/D'tor

    /// <summary>
    /// Initializes the WCF service host object
    /// </summary>
    /// <param name="container">DI container</param>
    /// <param name="serviceType">The service type.</param>
    /// <param name="baseAddresses">The base addresses.</param>
    public PlugInServiceHost(IUnityContainer container, Type serviceType, params Uri[] baseAddresses)
      : base(container, serviceType, baseAddresses)
    {
      // Behaviors are set before endpoints are added. If InitEndPoints returns early, the host
      // keeps these behaviors but gets no endpoints from this class.
      InitServiceBehaviors();
      InitEndPoints(container, serviceType, baseAddresses);
    }

    #endregion C'tor/D'tor

    #region PlugIn Providers

    /// <summary>
    /// Inits the service behaviors.
    /// </summary>
    [SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity", Justification = "This method is already refactored and refactoring leads to other maintainability problems.")]
    private void InitServiceBehaviors()
    {
        // Description.Behaviors is keyed by type and rejects a second behavior of the same type,
        // so any metadata behavior already present is removed before the new one is added.
        Description.Behaviors.Remove<ServiceMetadataBehavior>();
        var metaDataBehavior = new ServiceMetadataBehavior
        {
            HttpsGetEnabled = true
        };
        // Metadata is exported with WS-Policy 1.5 and served over HTTPS GET.
        metaDataBehavior.MetadataExporter.PolicyVersion = PolicyVersion.Policy15;
        Description.Behaviors.Add(metaDataBehavior);
        // The debug behavior is replaced the same way. With IncludeExceptionDetailInFaults false,
        // unhandled exception details are not sent to clients inside faults.
        Description.Behaviors.Remove<ServiceDebugBehavior>();
        var serviceDebugBehavior = new ServiceDebugBehavior
        {
          IncludeExceptionDetailInFaults = false
        };
        Description.Behaviors.Add(serviceDebugBehavior);
    }

    private void InitEndPoints(IUnityContainer container, Type serviceType, params Uri[] baseAddresses)
    {
      // The type is checked before resolving, so types that do not provide endpoint settings are
      // never instantiated here and get no endpoints from this method.
      if (!typeof(IServiceEndpointProvider).IsAssignableFrom(serviceType))
      {
        ServiceInitialization.Logger.Write(string.Format("Service Type {0} is no IServiceEndpointProvider.",
          serviceType));
        return;
      }
      object serviceInstance;
      try
      {
        // The service is resolved only to read its ServiceEndpointSettings. A null result ends the
        // method silently, while a ResolutionFailedException is logged before returning.
        serviceInstance = ServiceInitialization.Container.Resolve(serviceType);
        if (serviceInstance == null) return;
      }
      catch (ResolutionFailedException ex)
      {
        ServiceInitialization.Logger.WriteError(ex);
        return;
      }
      var provider = serviceInstance as IServiceEndpointProvider;
      if (provider == null)
      {
        ServiceInitialization.Logger.Write(string.Format("Service Type {0} is no IServiceEndpointProvider.",
          serviceType));
        return;
      }
      // These flags track per scheme whether a metadata exchange endpoint exists, so several
      // contracts or base addresses still yield just one "mex" and one "tmex" endpoint.
      var httpsMexAdded = false;
      var tcpMexAdded = false;
      foreach (ContractDescription contract in ImplementedContracts.Values)
      {
        foreach (Uri address in baseAddresses)
        {
          var scheme = address.Scheme;
          switch (scheme)
          {
            case HTTPS_BINDING:
            {
              // The endpoint name is the provider's EndpointNamePrefix plus "_httpEndpoint", and
              // the binding configuration comes from GetHttpBindingMode.
              var endpoint = new ServiceEndpoint(contract)
              {
                Name = String.Format("{0}_httpEndpoint", provider.ServiceEndpointSettings.EndpointNamePrefix),
                Address = new EndpointAddress(address),
                Binding = new BasicHttpBinding(GetHttpBindingMode(provider.ServiceEndpointSettings))
              };
              InitEndpointBehaviors(endpoint);
              AddServiceEndpoint(endpoint);

              // The relative address "mex" is resolved against the host's base addresses.
              if (provider.ServiceEndpointSettings.ExposeMetadata && !httpsMexAdded)
              {
                httpsMexAdded = true;
                AddServiceEndpoint(ServiceMetadataBehavior.MexContractName,
                  MetadataExchangeBindings.CreateMexHttpBinding(),
                  "mex");
              }
              break;
            }
            case "net.tcp":
            {
              // Uses the named configuration "streamNetTcpBinding" when streaming is on, else
              // "netTcpBinding".
              var endpoint = new ServiceEndpoint(contract)
              {
                Name = String.Format("{0}_netTcpEndpoint", provider.ServiceEndpointSettings.EndpointNamePrefix),
                Address = new EndpointAddress(address),
                Binding = new NetTcpBinding(provider.ServiceEndpointSettings.UseStreaming
                  ? "streamNetTcpBinding"
                  : "netTcpBinding")
              };
              InitEndpointBehaviors(endpoint);
              AddServiceEndpoint(endpoint);
              if (provider.ServiceEndpointSettings.ExposeMetadata && !tcpMexAdded)
              {
                tcpMexAdded = true;
                AddServiceEndpoint("IMetadataExchange",
                  MetadataExchangeBindings.CreateMexTcpBinding(), "tmex");
              }
              break;
            }
          }
        }
      }
    }

    /// <summary>
    /// Maps the two flags to a configuration name. Neither flag gives "https", MTOM only gives
    /// "httpsWithMtom", streaming only gives "streamHttps", and both give "streamHttpsWithMtom".
    /// Null settings throw ArgumentNullException.
    /// </summary>
    private string GetHttpBindingMode(Prinemex.WebService.WCF.Service.PlugIns.ServiceEndpointSettings serviceEndpointSettings)
    {
      if (serviceEndpointSettings == null) throw new ArgumentNullException("serviceEndpointSettings");
      var basicHttpBindingMode = HTTPS_BINDING;
      if (serviceEndpointSettings.UseMTOM)
      {
        basicHttpBindingMode = HTTPS_BINDING_MTOM;
        if (serviceEndpointSettings.UseStreaming)
        {
          basicHttpBindingMode = HTTPS_BINDING_STREAM_MTOM;
        }
      }
      else if (serviceEndpointSettings.UseStreaming)
      {
        basicHttpBindingMode = HTTPS_BINDING_STREAM;
      }
      return basicHttpBindingMode;
    }
    /// <summary>
    /// Adds the behaviors in this order: authentication, then FluentValidation, then clean-up. The
    /// FluentValidation behavior resolves an IValidator for each operation argument and throws a
    /// FaultException listing the errors when validation fails.
    /// </summary>
    private void InitEndpointBehaviors(ServiceEndpoint endpoint)
    {
      endpoint.Behaviors.Add(new AuthenticationBehavior());
      endpoint.Behaviors.Add(new FluentValidationBehavior());
      endpoint.Behaviors.Add(new CleanUpBehavior());
    }
    #endregion Services
  }
}
