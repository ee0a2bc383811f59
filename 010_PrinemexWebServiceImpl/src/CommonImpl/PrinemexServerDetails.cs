using System;

namespace Prinemex.WebService.Common.Impl
{
    /// <summary>
    /// Details of the prinemex server the web service works with.
    /// </summary>
    public class PrinemexServerDetails
    {
        /// <summary>
        /// Gets or sets the version of the prinemex server.
        /// </summary>
        public Version WMServerVersion { get; set; }
    }
}
