using Prinemex.WebService.Configuration;

namespace Prinemex.WebService.WebAPI.Configuration
{
    /// <summary>
    /// Configuration interface for prinemex WEB API, version 2 (adds the members of <see cref="IWebServiceConfiguration2"/>).
    /// </summary>
    public interface IWebAPIConfiguration2 : IWebAPIConfiguration, IWebServiceConfiguration2
    {
    }
}
