/*
 * Checks a WCF user name and password by logging in to the Prinemex server configured in
 * ServiceContext. Validate rejects null arguments, then TryAuthenticate builds a local
 * authentication context and asks PrinemexConnectionManager for a connection. A connection that
 * reports LoggedIn counts as success. On success it sets the thread's principal and copies the
 * credentials into the shared AuthenticationContext.Current. On failure it logs the error, and
 * Validate throws SecurityTokenException so WCF rejects the caller.
 */
using System;
using System.IdentityModel.Selectors;
using System.Security.Principal;
using System.IdentityModel.Tokens;
using System.Threading;
using Prinemex.WebService.Logging;
using Prinemex.WebService.Authentication;
using Prinemex.WebService.Authentication.Impl;
using AuthenticationContext = Prinemex.WebService.Authentication.Impl.AuthenticationContext;
using Prinemex.WebService.Authentication.BasicAuthentication;
using Prinemex.WebService.Context.Impl;
using Prinemex.WebService.Connection.Impl;

namespace Prinemex.WebService.WCF.Hosting.IIS.Authentication
{
    public class CustomUserNamePasswordValidator : UserNamePasswordValidator
    {
        private ILogging _logger;

        public CustomUserNamePasswordValidator(ILogging logger)
        {
            _logger = logger;
        }

        public override void Validate(string userName, string password)
        {
            if (userName == null)
            {
                throw new ArgumentNullException("userName");
            }
            if (password == null)
            {
                throw new ArgumentNullException("password");
            }

            if (!TryAuthenticate(userName, password))
            {
                // The same generic message covers both a failed login and a connection exception;
                // the specific cause appears only in the log.
                throw new SecurityTokenException("Unknown Authentication-Error");
            }
        }

        /// <summary>
        /// Returns true only when the connection reports LoggedIn; any exception counts as a failed
        /// login.
        /// </summary>
        private bool TryAuthenticate(string userName, string password)
        {
            // A fresh context starting as unauthenticated, so the flag changes only if the login
            // succeeds.
            IAuthenticationContext authenticationContext = new AuthenticationContext()
            {
                IsAuthenticated = false,
                AuthenticationMode = EAuthenticationModes.BasicAuthentication
            };            
            authenticationContext.LoginCredentials.Name = userName;
            authenticationContext.LoginCredentials.Password = password;
            // Both the credentials and the context point at the same configured server.
            authenticationContext.LoginCredentials.WMServer = ServiceContext.PrinemexServer;
            authenticationContext.PrinemexServer = ServiceContext.PrinemexServer;
            try
            {
                if (PrinemexConnectionManager.GetPrinemexConnection(authenticationContext).LoggedIn)
                {
                    authenticationContext.IsAuthenticated = true;
                }
            }
            catch (Exception ex)
            {
                // The exception itself is formatted into the message, so its details reach the
                // log.
                string message = string.Format("Connection to WMServer '{0}' failed: {1}", ServiceContext.PrinemexServer, ex);
                _logger.Write(message, LogLevel.Error);
                authenticationContext.IsAuthenticated = false;
            }
            
            if (authenticationContext.IsAuthenticated)
            {
                // The identity carries the user name and password; passing null for roles gives a
                // principal with no roles.
                Thread.CurrentPrincipal = new GenericPrincipal(
                    new BasicAuthenticationIdentity(authenticationContext.LoginCredentials.Name, authenticationContext.LoginCredentials.Password),
                    null
                );
                // Copies the fields one by one onto AuthenticationContext.Current rather than
                // replacing that object, so the shared context takes on this login.
                AuthenticationContext.Current.LoginCredentials = authenticationContext.LoginCredentials;
                AuthenticationContext.Current.AuthenticationMode = EAuthenticationModes.BasicAuthentication;
                AuthenticationContext.Current.IsAuthenticated = authenticationContext.IsAuthenticated;
                AuthenticationContext.Current.PrinemexServer = authenticationContext.PrinemexServer;
            }
            else
            {
                // This branch also runs after a caught exception, so a connection error writes two
                // log entries: the exception and this invalid-user line.
                string message = string.Format("Connection to WMServer '{0}' failed. Invalid user: {1}\\{2}",
                    authenticationContext.LoginCredentials.WMServer.ToString(),
                    authenticationContext.LoginCredentials.Domain,
                    authenticationContext.LoginCredentials.Name);
                _logger.Write(message, LogLevel.Error);
            }
            return authenticationContext.IsAuthenticated;
        }
    }
}
