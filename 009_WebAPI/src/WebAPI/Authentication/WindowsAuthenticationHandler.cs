using Prinemex.WebService.Authentication;
using Prinemex.WebService.Authentication.Impl;
using Prinemex.WebService.Common.Impl;
using Prinemex.WebService.Connection;
using Prinemex.WebService.Connection.Impl;
using Prinemex.WebService.Logging;
using Prinemex.WebService.WebAPI;
using System;
using System.Net.Http;
using System.Security.Principal;
using System.Threading;
using System.Threading.Tasks;
using Prinemex.WebService.Common;

namespace Prinemex.WebService.WebAPI.Authentication
{

    /// <summary>
    /// Class for the windows connection
    /// </summary>
    public class WindowsAuthenticationHandler : AuthenticationHandler
    {

        #region Public

        /// <summary>
        /// Create a new instance of <see cref="WindowsAuthenticationHandler"/>
        /// </summary>
        /// <param name="logger">The logger</param>
        public WindowsAuthenticationHandler(ILogging logger)
            : base(logger)
        {

        }

        /// <summary>
        /// Send an async request
        /// </summary>
        /// <param name="request">The request for the windows authentication handler</param>
        /// <param name="cancellationToken">The cancelation token</param>
        /// <returns>The task for sending the request</returns>
        protected override async Task<HttpResponseMessage> SendAsync(HttpRequestMessage request, CancellationToken cancellationToken)
        {
            WindowsIdentity windowsIdentity;
            IAuthenticationContext authenticationContext;
            string authenticationType;

            // Get the request context of the request
            var context = request.GetRequestContext();
            // Only Windows identities are handled here, and any other principal passes through
            // untouched.
            if (context.Principal != null)
            {
                // Try to get the windows identity from the principal
                windowsIdentity = context.Principal.Identity as WindowsIdentity;
                if (windowsIdentity != null)
                {
                    // Check if windows identity has an authentication type
                    if (windowsIdentity.AuthenticationType != null)
                    {
                        // Normalize the authentication type to lower case
                        Logger.Write("Authentication (Windows): Check request for windows authentication", LogLevel.DebugVerbose);
                        authenticationContext = AuthenticationContext.Current;
                        // Lower-casing lets values such as "Negotiate" or "NTLM" match the
                        // literals below.
                        authenticationType = windowsIdentity.AuthenticationType.ToLower();
                        Logger.Write($"Authentication (Windows): Found authentication type: {authenticationType}", LogLevel.DebugVerbose);
                        // && binds tighter than ||, so this reads as: the type is none of
                        // negotiate, kerberos or ntlm, OR the current context is already
                        // authenticated. In either case the request passes on unchanged.
                        if (!authenticationType.Equals("negotiate") && !authenticationType.Equals("kerberos") && !authenticationType.Equals("ntlm") || authenticationContext != null && authenticationContext.IsAuthenticated)
                        {
                            Logger.Write($"Authentication (Windows): Failed", LogLevel.DebugNoramal);

                            // Send the request with the generic principal of the request context
                            return await base.SendAsync(request, cancellationToken);
                        }
                        else
                        {


                            // Create a new authentication context
                            var newAuthenticationContext = new AuthenticationContext()
                            {
                                AuthenticationMode = EAuthenticationModes.Windows,
                                PrinemexServer = Global.WebAPIConfiguration.PrinemexServer
                            };

                            // Set the login credentials
                            newAuthenticationContext.LoginCredentials.Name = context.Principal.Identity.Name;
                            // The server for the credentials is the configured Prinemex server,
                            // not a value from the request.
                            newAuthenticationContext.LoginCredentials.WMServer = newAuthenticationContext.PrinemexServer;
                            WindowsIdentity principalIdentity = context.Principal.Identity as WindowsIdentity;
                            if (principalIdentity == null)
                            {
                                Logger.Write($"Authentication (Windows): The found windows identity is null", LogLevel.DebugNoramal);
                                Logger.Write($"Authentication (Windows): Failed", LogLevel.DebugNoramal);

                                // Indicate that the user could not be authenticated
                                newAuthenticationContext.IsAuthenticated = false;
                                return await base.SendAsync(request, cancellationToken);
                            }
                            else
                            {
                                // Set the token of the windows identity
                                if (IntPtr.Size == 4)
                                {
                                    // In a 32-bit process a handle fits in Int32 exactly.
                                    newAuthenticationContext.IdentityToken = principalIdentity.Token.ToInt32();
                                }
                                else if (IntPtr.Size == 8)
                                {
                                    // Get the int32 and int64 tokens
                                    var int32Token = principalIdentity.Token.ToInt32();
                                    var int64Token = principalIdentity.Token.ToInt64();
                                    // A 64-bit handle is accepted only when its 64-bit and 32-bit
                                    // readings are equal; for example 676 reads as 676 both ways.
                                    if (int64Token != int32Token)
                                    {
                                        // If the int64 tokens differ from the int32 token, its not possible to lossless convert from int64 to int32, since one would loses information.
                                        // Thus this case should not occure!
                                        Logger.Write($"Authentication (Windows): The received identity token '{int64Token}' can not be converted lossless to a 32-bit token", LogLevel.Warning);
                                        Logger.Write($"Authentication (Windows): Failed", LogLevel.DebugNoramal);

                                        // Indicate that the user could not be authenticated
                                        newAuthenticationContext.IsAuthenticated = false;
                                        return await base.SendAsync(request, cancellationToken);
                                    }
                                    else
                                    {
                                        // Set the int32 token
                                        Logger.Write($"Authentication (Windows): Found identity token: {int32Token}", LogLevel.DebugVerbose);
                                        newAuthenticationContext.IdentityToken = int32Token;
                                    }
                                }

                                // Check if the login credentials are set
                                if (string.IsNullOrEmpty(newAuthenticationContext.LoginCredentials.Name) || string.IsNullOrEmpty(newAuthenticationContext.LoginCredentials.WMServer))
                                {
                                    Logger.Write($"Authentication (Windows): Missing username or prinemex server", LogLevel.DebugNoramal);
                                    Logger.Write($"Authentication (Windows): Failed", LogLevel.DebugNoramal);

                                    return await base.SendAsync(request, cancellationToken);
                                }
                                else
                                {
                                    try
                                    {
                                        // Set the request identity for the connection manager, so that it knows, in which context it must authenticate the user (Some methods can be called with different rights)
                                        if (context.Principal != null)
                                        {
                                            // The caller's identity is passed on so that the
                                            // connection manager logs on in that user's context.
                                            newAuthenticationContext.Identity = context.Principal.Identity;
                                        }

                                        // Get the prinemex connection and try to logon
                                        var connection = (Prinemex.WebService.Connection.Impl.Connection)PrinemexConnectionManager.GetPrinemexConnection(newAuthenticationContext);
                                        if (connection.LoggedIn)
                                        {
                                            // Indicate that the user could be authenticated
                                            newAuthenticationContext.IsAuthenticated = true;
                                        }
                                    }
                                    catch (Exception ex)
                                    {
                                        Logger.Write($"Authentication (Windows): Failed", LogLevel.DebugNoramal);
                                        Logger.WriteError(ex);
                                        // License exhaustion is rethrown and escapes this handler,
                                        // while every other failure downgrades the request to
                                        // unauthorized and continues.
                                        if (ex.HResult == HResultConstants.MAX_LICENSES_REACHED)
                                        {
                                            throw new MaxLicensesReachedException();
                                        }

                                        // Unauthorize the request
                                        UnauthorizeRequest(request, newAuthenticationContext);

                                        // Send the request with the generic principal of the request context
                                        return await base.SendAsync(request, cancellationToken);
                                    }

                                    // Check if the user was authenticated
                                    if (newAuthenticationContext.IsAuthenticated)
                                    {
                                        // Make sure the principal is correct (if the login failed - the principal is set to unauthorized by default)
                                        // Note, that that this is important, if the provider (IIS=http.sys) should forward windows credentials to proxy/gateway
                                        Thread.CurrentPrincipal = context.Principal;
                                        // The Windows principal is kept on both the thread and the
                                        // request context, which matters when http.sys forwards
                                        // Windows credentials to a proxy or gateway.
                                        request.GetRequestContext().Principal = context.Principal;
                                        // The new context is published only after a successful
                                        // logon; the already-authenticated check above reads this
                                        // value.
                                        AuthenticationContext.Current = newAuthenticationContext;
                                        Logger.Write($"Authentication (Windows): Succeeded for the user '{newAuthenticationContext.LoginCredentials?.GetDownLevelLogonName()}'", LogLevel.DebugNoramal);
                                    }
                                }
                            }
                        }
                    }
                }
            }

            // Send the request and return the response
            return await base.SendAsync(request, cancellationToken);
        }

        #endregion

    }

}
