/*
 * Carries a user name and a settable password as a GenericIdentity whose authentication type is
 * always "Basic".
 */
using System;
using System.Security.Principal;

namespace Prinemex.WebService.Authentication.BasicAuthentication
{
    public class BasicAuthenticationIdentity : GenericIdentity
    {
        public BasicAuthenticationIdentity(String name, String password)
            : base(name, "Basic")
        {
            Password = password;
        }

        public String Password { get; set; }
    }
}
