/*
 * Builds the system details response from values held in ServiceContext. It returns a
 * SystemDetails3, which also fits the older SystemDetails and SystemDetails2 types.
 */
using System;

using Prinemex.WebService.Context.Impl;

namespace Prinemex.WebService.SystemDetails.Impl
{
    public class SystemDetailsController : ISystemDetailsController
    {
        public ISystemDetailsResponseContainer GetSystemDetails()
        {
            // SystemDateTime is taken in UTC, not in the server's local time.
            ISystemDetailsResponseContainer returnValue = new SystemDetailsResponseContainer()
            {
                SystemDetails = new SystemDetails3()
                {
                    SystemDateTime = DateTime.UtcNow,
                    WebserviceVersion = ServiceContext.WebserviceVersion,
                    DefaultDomain = ServiceContext.DefaultDomain,
                    AuthenticationModes = ServiceContext.AuthenticationModes
                }
            };

            return returnValue;
        }
    }
}
