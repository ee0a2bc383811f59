using System;
using System.IdentityModel.Tokens;
using Prinemex.WebService.Authentication;
using Prinemex.WebService.Authentication.Impl;
using Prinemex.WebService.Connection.Impl;
using Prinemex.WebService.Context.Impl;


namespace Prinemex.WebService.WCF.Hosting.IIS.Authentication
{
    /// <summary>
    /// Maps known HResult codes of a failed sign-in to short messages. Any other exception yields
    /// its own Message, and null yields an empty string.
    /// </summary>
    internal class AuthenticationHelper
    {
        /// <summary>
        /// Returns an error message for logging and output
        /// which is relative to the occurred exception
        /// </summary>
        /// <param name="exception">Exception object</param>
        public static string GetAuthenticationErrorMessage(Exception exception)
        {
            if (exception == null)
            {
                return string.Empty;
            }
            // unchecked is needed because these hex literals are above Int32.MaxValue and must
            // wrap to negative ints to compare with HResult.
            if (exception.HResult == unchecked((int)0x8004158C))
            { // No more logins possible
                return string.Format("Connection failed: Maximum number of licenses reached.");
            }
            else if (exception.HResult == unchecked((int)0x8007052E))
            { // Invalid logon (Windows Authentication)
                return string.Format("Connection failed: Invalid user.");
            }
            else if (exception.HResult == unchecked((int)0x80041588))
            {// Server not available
                return string.Format("Connection to the server failed.");
            }
            else
            {
                return exception.Message;
            }
        }
    }
}
