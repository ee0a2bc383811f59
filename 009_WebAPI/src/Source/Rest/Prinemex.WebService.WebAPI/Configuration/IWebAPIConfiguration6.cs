using Prinemex.WebService.Configuration;

namespace Prinemex.WebService.WebAPI.Configuration
{
    /// <summary>
    /// Configuration interface for prinemex WEB API, version 6 (adds the members of <see cref="IWebServiceConfiguration6"/>).
    /// </summary>
    public interface IWebAPIConfiguration6 : IWebAPIConfiguration5, IWebServiceConfiguration6
    {
    }
}
