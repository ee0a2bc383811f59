/*
 * Minimal user identity: a name and a domain, both settable strings.
 */
using System;

namespace Prinemex.WebService.Authentication
{
    public interface IUserIdentity
    {
        String Name { get; set; }

        String Domain { get; set; }
    }
}
