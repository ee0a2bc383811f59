/*
 * Adds a server name string to a user's name and domain.
 */
using System;

namespace Prinemex.WebService.Authentication
{
    public interface IConnectionKey : IUserIdentity
    {
        String WMServer { get; set; }
    }
}
