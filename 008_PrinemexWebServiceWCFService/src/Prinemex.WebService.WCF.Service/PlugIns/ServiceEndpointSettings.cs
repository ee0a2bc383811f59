/*
 * Holds the settings for one service endpoint: a name prefix, the contract and implementation
 * types, and the streaming, MTOM and metadata flags.
 */
namespace Prinemex.WebService.WCF.Service.PlugIns
{
  using System;

  public class ServiceEndpointSettings
  {
    public string EndpointNamePrefix { get; set; }
    public Type ServiceContractType { get; set; }
    public Type ServiceType { get; set; }
    public bool UseStreaming { get; set; }
    public bool UseMTOM { get; set; }
    public bool ExposeMetadata { get; set; }

    /// <summary>
    /// Chains to the full constructor with an empty prefix, null types, streaming and MTOM off, and
    /// metadata exposed.
    /// </summary>
    public ServiceEndpointSettings()
      : this(string.Empty, null, null, false, false, true)
    {
    }

    public ServiceEndpointSettings(string endpointNamePrefix, Type serviceContractType, Type serviceType)
      : this(endpointNamePrefix, serviceContractType, serviceType, false, false, true)
    {
    }

    /// <summary>
    /// For example, new ServiceEndpointSettings(prefix, contract, impl, true) yields UseStreaming
    /// true, UseMTOM false and ExposeMetadata true.
    /// </summary>
    public ServiceEndpointSettings(string endpointNamePrefix, Type serviceContractType, Type serviceType, bool useStreaming)
      : this(endpointNamePrefix, serviceContractType, serviceType, useStreaming, false, true)
    {
    }

    public ServiceEndpointSettings(string endpointNamePrefix, Type serviceContractType, Type serviceType, bool useStreaming, bool useMTOM, bool exposeMetadata)
    {
      EndpointNamePrefix = endpointNamePrefix;
      ServiceContractType = serviceContractType;
      ServiceType = serviceType;
      UseStreaming = useStreaming;
      UseMTOM = useMTOM;
      ExposeMetadata = exposeMetadata;
    }
  }
}
