using Prinemex.WebService.Configuration;

namespace Prinemex.WebService.WebAPI.Configuration
{
    /// <summary>
    /// Configuration interface for prinemex WEB API, version 3 (adds the members of <see cref="IWebServiceConfiguration3"/>).
    /// </summary>
    public interface IWebAPIConfiguration3 : IWebAPIConfiguration2, IWebServiceConfiguration3
    {
    }
}
