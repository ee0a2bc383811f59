using Prinemex.WebService.Configuration;

namespace Prinemex.WebService.WebAPI.Configuration
{
    /// <summary>
    /// Since version 8.0.0.0
    /// </summary>
    public interface IWebAPIConfiguration7 : IWebAPIConfiguration6, IWebServiceConfiguration7
    {
        /// <summary>
        /// Since version 8.0.0.0
        /// <para>The list of HTTP headers that should be logged for a corresponding HTTP request.</para>
        /// </summary>
        string LogHttpHeaders { get; }
    }
}
