using Prinemex.WebService.Configuration;

namespace Prinemex.WebService.WebAPI.Configuration
{
    /// <summary>
    /// Configuration interface for prinemex WEB API, version 4 (adds the members of <see cref="IWebServiceConfiguration4"/>).
    /// </summary>
    public interface IWebAPIConfiguration4 : IWebAPIConfiguration3, IWebServiceConfiguration4
    {
    }
}
