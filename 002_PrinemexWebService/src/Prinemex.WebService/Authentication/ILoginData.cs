/*
 * Connection key plus password, with methods returning principal and down-level logon names.
 */
using System;

namespace Prinemex.WebService.Authentication
{
    public interface ILoginData : IConnectionKey
    {
        String Password { get; set; }

        String GetUserPrincipalName();

        String GetDownLevelLogonName();
    }
}
