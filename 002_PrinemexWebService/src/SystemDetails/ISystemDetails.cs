/*
 * Server facts returned by GetSystemDetails: the system date and time and the web service version
 * as a string.
 */
using System;
using Prinemex.WebService.Common;

namespace Prinemex.WebService.SystemDetails
{
    public interface ISystemDetails : IParameterBase
    {
        DateTime SystemDateTime { get; set; }

        string WebserviceVersion { get; set; }
    }
}
