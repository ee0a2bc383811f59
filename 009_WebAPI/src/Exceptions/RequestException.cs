using System;
using System.Collections.Generic;

namespace Prinemex.WebService.WebAPI.Exceptions
{
    /// <summary>
    /// Requesst exceptions
    /// </summary>
    public class RequestException
    {
        /// <summary>
        /// The URL of the request.
        /// </summary>
        public string Url { get; set; }

        /// <summary>
        /// The exceptions
        /// </summary>
        public List<Exception> Exceptions { get; set; }
    }
}
