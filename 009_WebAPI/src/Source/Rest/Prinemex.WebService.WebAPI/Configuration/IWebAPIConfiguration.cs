namespace Prinemex.WebService.WebAPI.Configuration
{
    using Prinemex.WebService.Configuration;
    using System;

    /// <summary>
    /// Configuration interface for prinemex WEB API
    /// </summary>
    public interface IWebAPIConfiguration : IWebServiceConfiguration
    {
        /// <summary>
        /// The URL prefix (f.e. "/a-" => http://server/prinemex/a---V6.5/... )
        /// </summary>
        string UrlPrefix { get; }

        /// <summary>
        /// Wether to support WEB API swagger queries or not
        /// </summary>
        bool SwaggerEnabled { get; }

        /// <summary>
        /// If enabled, the swagger UI have no actions (Try out functionality for POST / GET / PUT)
        /// </summary>
        bool SwaggerReadOnly { get; }

        /// <summary>
        /// <para>Wether to support appdomain monitoring or not.</para>
        /// </summary>
        [Obsolete("This application setting was removed in Version 6.5.114.0.")]
        bool AppDomainMonitoringEnabled { get; }

        /// <summary>
        /// <para>Wether to support first chance exception monitoring or not.</para>
        /// </summary>
        [Obsolete("This application setting was removed in Version 6.5.114.0.")]
        bool FirstChanceExceptionMonitoringEnabled  { get; }

        /// <summary>
        /// If true the REST API will write cachin HTTP headers.
        /// </summary>
        bool EnableCachingHeaders { get; }
    }
}
