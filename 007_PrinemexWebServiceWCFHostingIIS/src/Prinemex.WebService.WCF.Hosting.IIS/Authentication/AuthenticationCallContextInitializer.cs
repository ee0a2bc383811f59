using System;
using System.IdentityModel.Tokens;
using System.Linq;
using System.Net;
using System.Text;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.ServiceModel.Dispatcher;
using System.Threading;
using System.Security.Principal;
using Prinemex.WebService.Attributes;
using Prinemex.WebService.Authentication;
using Prinemex.WebService.Authentication.Impl;
using AuthenticationContext = Prinemex.WebService.Authentication.Impl.AuthenticationContext;
using Prinemex.WebService.Connection.Impl;
using Prinemex.WebService.Context.Impl;
using Prinemex.WebService.Logging;

namespace Prinemex.WebService.WCF.Hosting.IIS.Authentication
{
    /// <summary>
    /// Authenticates each call before the operation runs. Calls without a security property,
    /// security context or Windows identity return before the check. All other calls must end with
    /// an authenticated context or they get a SecurityTokenException.
    /// </summary>
    public class AuthenticationCallContextInitializer : ICallContextInitializer
    {
        private ILogging _logger;

        public AuthenticationCallContextInitializer(ILogging logger)
        {
            _logger = logger;
        }

        public object BeforeInvoke(InstanceContext instanceContext, IClientChannel channel, System.ServiceModel.Channels.Message message)
        {
            var context = OperationContext.Current;
            // Outside an operation there is no current context, so there is nothing to
            // authenticate.
            if (context == null)
            {
                return null;
            }

            // the caller's user name and password as HTTP Basic credentials: the host's user name validator signs in with them
            TryUserNameAuthentication(context);

            // without a security property Mono's ServiceSecurityContext throws instead of answering null
            if (context.IncomingMessageProperties == null || context.IncomingMessageProperties.Security == null)
            {
                return null;
            }
            var securityContext = context.ServiceSecurityContext;
            if (securityContext == null)
            {
                return null;
            }

            // Only calls that carry a Windows identity reach the authentication check below.
            var windowsIdentity = securityContext.WindowsIdentity;
            if (windowsIdentity == null)
            {
                return null;
            }

            // An AuthenticationContext.Current that is already authenticated is kept. A Windows
            // sign-in is tried only when it is missing or not authenticated.
            IAuthenticationContext authContext = AuthenticationContext.Current;

            // we try to get a valid authentication context.
            // if any authorization (anonymous, prinemex- or windows-authentication) is failed,
            // an error should be thrown!
            if (authContext == null || !authContext.IsAuthenticated)
            {
                authContext = TryWindowsAuthentication(windowsIdentity);
                if (authContext != null && authContext.IsAuthenticated)
                {
                    // The sign-in result lives in a new object, so its fields are copied into
                    // AuthenticationContext.Current to be visible for the rest of the call.
                    Thread.CurrentPrincipal = new GenericPrincipal(windowsIdentity, null);
                    AuthenticationContext.Current.LoginCredentials = authContext.LoginCredentials;
                    AuthenticationContext.Current.AuthenticationMode = EAuthenticationModes.WindowsAuthentication;
                    AuthenticationContext.Current.IsAuthenticated = authContext.IsAuthenticated;
                    AuthenticationContext.Current.PrinemexServer = authContext.PrinemexServer;
                }
            }
            // if there is no valid context, throw error
            if (authContext == null || !authContext.IsAuthenticated)
            {
                // The message is generic whatever the cause. A specific reason is logged by
                // TryWindowsAuthentication only when the sign-in threw.
                throw new SecurityTokenException("Unknown Authentication-Error");
            }

            // Action stays empty when the message has no headers or no action, so the trace line
            // can still be formatted.
            string actionName = string.Empty;
            if (context.IncomingMessageHeaders != null && !string.IsNullOrEmpty(context.IncomingMessageHeaders.Action))
            {
                actionName = context.IncomingMessageHeaders.Action;
            }

            // the authorization has finished now
            string userName = string.Empty;
            if (authContext != null && authContext.LoginCredentials != null)
            {
                userName = authContext.LoginCredentials.GetDownLevelLogonName();
            }
            string logMessage = string.Empty;
            // No trace line is written when the credentials give no user name.
            if (!string.IsNullOrEmpty(userName))
            {
                logMessage += string.Format("The user '{0}' has requested the controller action: '{1}", userName, actionName);
            }

            if (!string.IsNullOrEmpty(logMessage))
            {
                _logger.Write(logMessage, LogLevel.Trace);
            }
            // No correlation state is needed, because AfterInvoke does nothing with it.
            return null;
        }

        /// <summary>
        /// Tries to login in prinemex with the given windows-identity
        /// </summary>
        /// <param name="windowsIdentity"></param>
        /// <returns></returns>
        private IAuthenticationContext TryWindowsAuthentication(WindowsIdentity windowsIdentity)
        {
            // Starts from a new context. This method sets IsAuthenticated only after the
            // connection reports LoggedIn.
            IAuthenticationContext authCtx = new AuthenticationContext();
            // A null AuthenticationType skips the sign-in and returns the unfilled context.
            if (windowsIdentity.AuthenticationType != null)
            {
                // Compared in lower case, so "Negotiate", "Kerberos" and "NTLM" all match. For any
                // other type the credentials stay unfilled, but the sign-in below is still
                // attempted.
                var windowsAuthType = windowsIdentity.AuthenticationType.ToLower();
                /// BasicAuthentication uses this kind and this is a very uncritical authentication mode
                if (windowsAuthType.Equals("negotiate") ||
                    windowsAuthType.Equals("kerberos") ||
                    windowsAuthType.Equals("ntlm"))
                {
                    // provide values to use prinemex.connection from here

                    authCtx.AuthenticationMode = EAuthenticationModes.WindowsAuthentication;
                    authCtx.LoginCredentials.Name = windowsIdentity.Name;
                    // The same configured server is given to the credentials and to the context.
                    authCtx.LoginCredentials.WMServer = ServiceContext.PrinemexServer;
                    authCtx.PrinemexServer = ServiceContext.PrinemexServer;
                    //Provided with windows-Authentication, because it is requried by some authentication logic
                    //It does not contain any real authentication information.
                    authCtx.IdentityToken = windowsIdentity.Token.ToInt32();
                }

                //REAL LOGIN ATTEMPT AT the PRINEMEX FILESERVER and remember IsAuthenticated in AuthenticationContext!
                try
                { 
                    //PrinemexConnectionManager.GetPrinemexConnection() -- automatically updates IsAuthenticated
                    if (((Prinemex.WebService.Connection.Impl.Connection)PrinemexConnectionManager.GetPrinemexConnection(authCtx)).LoggedIn)
                    {
                        //only signal for not requiring subsequent authentication
                        authCtx.IsAuthenticated = true;
                    }
                }
                catch (Exception wbe)
                {
                    //returned value of "authCtx" of GetPrinemexConnection-Method is only valid if authentication succeeded, because the internal login
                    //attempt at prinemex-fileserver sets the authentication information and signals via a boolean flag inside authCtx if the authentication attempt succeeded
                    //thus here, if execution reaches this catch-block, authCtx is not valid!
                    var errMsg = AuthenticationHelper.GetAuthenticationErrorMessage(wbe);
                    // The exception is logged and swallowed. The caller sees only an
                    // unauthenticated context and throws its own generic error.
                    _logger.Write(errMsg, LogLevel.Error);
                }
            }
            return authCtx;
        }

        /// <summary>
        /// Passes the user name and password of an HTTP Basic Authorization header to the host's user name validator
        /// (Mono's WCF never calls that validator itself: it carries no user name credentials, see the README).
        /// </summary>
        /// <param name="context">The operation context of the call.</param>
        private void TryUserNameAuthentication(OperationContext context)
        {
            object property;
            // Only HTTP requests on a service host can carry the header. Other calls return
            // without any check.
            if (context.IncomingMessageProperties == null || context.Host == null ||
                !context.IncomingMessageProperties.TryGetValue(HttpRequestMessageProperty.Name, out property))
            {
                return;
            }
            var header = ((HttpRequestMessageProperty)property).Headers[HttpRequestHeader.Authorization];
            // The scheme match ignores case. A missing header or another scheme leaves
            // authentication to the later steps.
            if (header == null || !header.StartsWith("Basic ", StringComparison.OrdinalIgnoreCase))
            {
                return;
            }
            // Skips the six characters of "Basic " and trims the rest. A value that is not valid
            // Base64 makes Convert.FromBase64String throw a FormatException.
            var credentials = Encoding.UTF8.GetString(Convert.FromBase64String(header.Substring(6).Trim()));
            // Splits at the first colon only, so the password may contain colons: "user:pa:ss"
            // gives the user "user" and the password "pa:ss".
            var separator = credentials.IndexOf(':');
            if (separator < 0)
            {
                // A decoded value without a colon gets the same generic error that is used for
                // failed authentication.
                throw new SecurityTokenException("Unknown Authentication-Error");
            }
            // The validator rejects credentials by throwing. The exception leaves BeforeInvoke, so
            // the operation does not run.
            context.Host.Credentials.UserNameAuthentication.CustomUserNamePasswordValidator.Validate(
                credentials.Substring(0, separator), credentials.Substring(separator + 1));
        }

        /// <summary>
        /// Nothing to undo after the call; BeforeInvoke either returns null or throws.
        /// </summary>
        public void AfterInvoke(object correlationState)
        {
        }
    }
}
