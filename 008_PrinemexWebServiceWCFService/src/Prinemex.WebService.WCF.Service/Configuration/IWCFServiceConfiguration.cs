namespace Prinemex.WebService.WCF.Service.Configuration
{
  using Prinemex.WebService.Configuration;

  /// <summary>
  /// The configuration of the WCF service (version 1).
  /// </summary>
  public interface IWCFServiceConfiguration : IWebServiceConfiguration
  {
  }

  /// <summary>
  /// The configuration of the WCF service (version 2).
  /// </summary>
  public interface IWCFServiceConfiguration2 : IWCFServiceConfiguration, IWebServiceConfiguration2
  {
  }

  /// <summary>
  /// The configuration of the WCF service (version 3).
  /// </summary>
  public interface IWCFServiceConfiguration3 : IWCFServiceConfiguration2, IWebServiceConfiguration3
  {
  }

  /// <summary>
  /// The configuration of the WCF service (version 4).
  /// </summary>
  public interface IWCFServiceConfiguration4 : IWCFServiceConfiguration3, IWebServiceConfiguration4
  {
  }

  /// <summary>
  /// The configuration of the WCF service (version 5).
  /// </summary>
  public interface IWCFServiceConfiguration5 : IWCFServiceConfiguration4, IWebServiceConfiguration5
  {
  }

  /// <summary>
  /// The configuration of the WCF service (version 6).
  /// </summary>
  public interface IWCFServiceConfiguration6 : IWCFServiceConfiguration5, IWebServiceConfiguration6
  {
  }
}
