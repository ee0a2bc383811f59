using Prinemex.WebService.Configuration;

namespace Prinemex.WebService.WebAPI.Configuration
{
    /// <summary>
    /// Configuration interface for prinemex WEB API, version 5 (adds the members of <see cref="IWebServiceConfiguration5"/>).
    /// </summary>
    public interface IWebAPIConfiguration5 : IWebAPIConfiguration4, IWebServiceConfiguration5
    {
    }
}
