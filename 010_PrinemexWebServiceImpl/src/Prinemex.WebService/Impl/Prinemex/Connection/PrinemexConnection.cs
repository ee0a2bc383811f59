namespace Prinemex.WebService.Connection.Impl
{
    using System;
    using System.Runtime.InteropServices;
    using System.Security.Principal;

    using Context.Impl;

    using Prinemex.WebService.Authentication;
    using Prinemex.WebService.Logging;
    using Prinemex.WebService.Logging.Impl;

    /// <summary>
    /// This class represents a prinemex connection.
    /// </summary>
    public class PrinemexConnection : Connection, IPrinemexConnection
    {
        /// <summary>
        /// The prinemex WEB-Service license code.
        /// </summary>
        private const int WEBSERVICE_LICENSE_CODE = 43;

        #region Properties

        /// <summary>
        /// Gets or sets the WM connection.
        /// </summary>
        /// <value>The WM connection.</value>
        internal WMCNNCTDLLLib.IWMConnect3 WMConnection { get; set; }

        /// <summary>
        /// Gets the WM session.
        /// </summary>
        /// <value>The WM session.</value>
        public PRINEMEXLib.IWMSession6 WMSession { get; private set; }

        /// <summary>
        /// Gets the down-level name of the user.
        /// </summary>
        /// <value>The down-level name of the user.</value>
        public override string UserDownLevelLogonName
        {
            get
            {
                if (this.WMSession != null)
                {
                    return ((PRINEMEXLib.IWMObject)this.WMSession.aUser).aName;
                }

                // With no session the name is empty, and
                // ConnectionPoolProvider.PutConnectionIntoPool then fails its key check with
                // ArgumentException.
                return string.Empty;
            }
        }

        #endregion

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="PrinemexConnection"/> class.
        /// </summary>
        /// <param name="logger">
        /// The logging instance.
        /// </param>
        public PrinemexConnection(ILogging logger) : base(logger)
        {
            // Each instance creates its own COM connection object and sets the module id before
            // any login uses it.
            this.WMConnection = new WMCNNCTDLLLib.WMConnectClass() as WMCNNCTDLLLib.IWMConnect3;
            this.WMConnection.ModuleId = this.GetWebServiceModuleId();
            // Reads ServiceContext at construction time; the credentials login applies it again
            // right before logging in.
            this.Setup64BitIDSupport();
        }

        #endregion

        #region Methods

        /// <summary>
        /// Logins the user.
        /// </summary>
        /// <param name="authenticationContext">
        /// The authentication context instance.
        /// </param>
        /// <exception cref="ArgumentNullException">
        /// An exception of type <c>ArgumentNullException</c> is thrown, if the argument <paramref name="authenticationContext"/> is null.
        /// </exception>
        protected override void ExecuteLogin(IAuthenticationContext authenticationContext)
        {
            if (authenticationContext == null)
            { // throw error - argument is null
                throw new ArgumentNullException(nameof(authenticationContext));
            }

            // Without a server name nothing is attempted and no error is raised; LoggedIn stays as
            // it was.
            if (string.IsNullOrWhiteSpace(authenticationContext.PrinemexServer))
            { // no valid prinemex server is set.
                return;
            }

            if (authenticationContext.AuthenticationMode == EAuthenticationModes.Oidc ||
                authenticationContext.AuthenticationMode == EAuthenticationModes.Windows)
            {
                // The impersonated login catches its own errors and leaves LoggedIn false, so the
                // token login below still runs as a fallback.
                if (authenticationContext is IAuthenticationContext2 authenticationContext2)
                {
                    // first try an login with an impersonification.
                    if (authenticationContext2.Identity is WindowsIdentity windowsIdentity1)
                    {
                        this.Login(windowsIdentity1, authenticationContext.PrinemexServer);
                    }
                }

                // second try a login with an id token constructed by oidc token introspection.
                if (!this.LoggedIn)
                {
                    this.Login(authenticationContext.IdentityToken, authenticationContext.PrinemexServer);
                }
            }
            else if (authenticationContext.AuthenticationMode == EAuthenticationModes.WindowsIdentity ||
                     authenticationContext.AuthenticationMode == EAuthenticationModes.Anonymous)
            { // the service's own login (and anonymous access) with the process's windows identity.
                // An explicit WindowsIdentity on the context takes precedence; otherwise the
                // process's current identity is used.
                this.Login((authenticationContext as IAuthenticationContext2)?.Identity as WindowsIdentity ?? WindowsIdentity.GetCurrent(), authenticationContext.PrinemexServer);
            }
            else if (authenticationContext.LoginCredentials != null &&
                     !string.IsNullOrEmpty(authenticationContext.LoginCredentials.Name) &&
                     !string.IsNullOrEmpty(authenticationContext.LoginCredentials.Password))
            {
                // Credentials without a name or password, and any other mode, fall through without
                // a login attempt or an error.
                this.Login(authenticationContext.LoginCredentials, authenticationContext.PrinemexServer);
            }
        }

        /// <summary>
        /// Logouts the user.
        /// </summary>
        protected override void ExecuteLogout()
        {
            // Guarded by LoggedIn, so repeated calls, such as Release followed by Dispose, do
            // nothing after the first.
            if (this.LoggedIn)
            {
                GlobalLog.Logger.Write($"Logout the prinemex connection '{ConnectionGuid}'", LogLevel.Trace);

                this.LastUsed = DateTime.Now;

                // The session is logged out before its reference is released, and the reference is
                // released only when the object is a COM object.
                this.WMSession.Logout();
                if (Marshal.IsComObject(this.WMSession)) Marshal.ReleaseComObject(this.WMSession); // the stand-in server's session is no COM object
                this.WMSession = null;

                this.LoggedIn = false;
            }
        }

        /// <summary>
        /// Deactivate event processing (because the webservice should be unaffected by event processing).
        /// </summary>
        private void DisableIndexEvent()
        {
            // Does nothing without a session; it is called after every login attempt, including
            // ones that did not log in.
            if (this.WMSession != null)
            {
                this.WMSession.SwitchEvents(1, false);
            }
        }

        /// <summary>
        /// Gets the module identifier within an external object can be identified from the prinemex license tool.
        /// </summary>
        /// <returns>An INT32 value which represents the module identifier.</returns>
        private int GetWebServiceModuleId()
        {
            // 43 << 24 = 0x2B000000 = 721420288, placing WEBSERVICE_LICENSE_CODE in the top byte.
            return 0x2b000000; //// 721420288 = 43 // number 43 is webservice module id.
        }

        /// <summary>
        /// Logins the user via Windows identity.
        /// </summary>
        /// <param name="windowsIdentity">The windows identity.</param>
        /// <param name="prinemexServer">Name of the server.</param>
        /// <exception cref="System.ArgumentNullException"></exception>
        private void Login(WindowsIdentity windowsIdentity, string prinemexServer)
        {
            if (windowsIdentity == null)
            {
                throw new ArgumentNullException(nameof(windowsIdentity));
            }

            try
            {
                // An existing logged-in session is reused. A login happens only when there is no
                // session or it is no longer logged in.
                if (this.WMSession == null ||
                    !this.WMSession.aLoggedin)
                {
                    WindowsImpersonationContext impersonationContext = null;

                    try
                    {
                        // Impersonation covers the ProgID lookup, activation and login, so they
                        // run as that user; the finally block undoes it.
                        impersonationContext = windowsIdentity.Impersonate();

                        var wmSessionType = Type.GetTypeFromProgID("Prinemex.WMSession", prinemexServer, false);

                        // A missing ProgID is only logged. LoggedIn is left unchanged and no
                        // exception reaches the caller.
                        if (wmSessionType == null)
                        {
                            WindowsEventLogger.WriteEventLog($"PrinemexConnection: Can not get type from ProgID 'Prinemex.WMSession' !", System.Diagnostics.EventLogEntryType.Error);
                            GlobalLog.Logger.Write($"PrinemexConnection: Can not get type from ProgID 'Prinemex.WMSession' !", LogLevel.Error);
                        }
                        else
                        {
                            // The LCID is set before the session is created and logged in, so the
                            // session picks it up.
                            this.WMConnection.LCID = this.LCID;

                            this.WMSession = Activator.CreateInstance(wmSessionType) as PRINEMEXLib.IWMSession6;

                            LogUtils.Trace($"Try to login the connection '{ConnectionGuid}' with LCID={LCID}.");

                            // Checked after activation. A failed impersonation throws into the
                            // inner catch, which logs it and sets LoggedIn false.
                            if (impersonationContext == null)
                            {
                                throw new Exception($"The user '{windowsIdentity.Name}' can not be impersonated.");
                            }

                            this.WMConnection.LoginSession(this.WMSession);
                            // LoggedIn follows the session's own state, so a LoginSession that
                            // returns without logging in leaves it false.
                            this.LoggedIn = this.WMSession != null && this.WMSession.aLoggedin;

                            this.DisableIndexEvent ();

                            this.LastUsed = DateTime.Now;
                            this.MarkedForLogout = false;
                        }
                    }
                    catch (Exception ex)
                    {
                        // Errors inside the impersonation block are logged and swallowed. Only
                        // errors outside it reach the outer catch and are rethrown.
                        base.Logger.WriteError(ex);
                        this.LoggedIn = false;
                    }
                    finally
                    {
                        if (impersonationContext != null)
                        {
                            // Undone in the finally block, so the thread does not keep the
                            // impersonated identity, whether the login succeeded or threw.
                            impersonationContext.Undo();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                WindowsEventLogger.WriteEventLog(ex.Message, System.Diagnostics.EventLogEntryType.Error);
                GlobalLog.Logger.WriteError(ex);

                // The session is dropped before rethrowing, so the next attempt creates a new one.
                this.WMSession = null;

                throw;
            }
        }

        /// <summary>
        /// Logins the user via prinemex SSO mechanism.
        /// </summary>
        /// <param name="identityToken">A token id which was constructed from an access token via a prinemex server endpoint</param>
        /// <param name="prinemexServer">Name of the server.</param>
        private void Login(int identityToken, string prinemexServer)
        {
            try
            {
                if (this.WMSession == null ||
                    !this.WMSession.aLoggedin)
                {
                    var wmSessionType = Type.GetTypeFromProgID("Prinemex.WMSession", prinemexServer, false);

                    if (wmSessionType == null)
                    {
                        WindowsEventLogger.WriteEventLog($"PrinemexConnection: Can not get type from ProgID 'Prinemex.WMSession' !", System.Diagnostics.EventLogEntryType.Error);
                        GlobalLog.Logger.Write($"PrinemexConnection: Can not get type from ProgID 'Prinemex.WMSession' !", LogLevel.Error);
                    }
                    else
                    {
                        // The LCID must be on the connection before LoginToken uses it for the new
                        // session.
                        this.WMConnection.LCID = this.LCID;

                        this.WMSession = Activator.CreateInstance(wmSessionType) as PRINEMEXLib.IWMSession6;

                        LogUtils.Trace($"Try to login the connection '{ConnectionGuid}' with LCID={LCID}, Token={identityToken}.");

						this.WMConnection.LoginToken(this.WMSession, identityToken);

						this.LoggedIn = this.WMSession != null && this.WMSession.aLoggedin;
                        
                        this.DisableIndexEvent();

                        this.LastUsed = DateTime.Now;
                        this.MarkedForLogout = false;
                    }
                }
            }
            catch (Exception ex)
            {
                // Unlike the Windows identity login, any failure here reaches the caller, after
                // the session is cleared.
                WindowsEventLogger.WriteEventLog(ex.Message, System.Diagnostics.EventLogEntryType.Error);
                GlobalLog.Logger.WriteError(ex);

                this.WMSession = null;

                throw;
            }
        }

        /// <summary>
        /// Logins the user.
        /// </summary>
        /// <param name="credentials">The login credentials.</param>
        /// <param name="prinemexServer">Name of the server.</param>
        private void Login(ILoginData credentials, string prinemexServer)
        {
            try
            {
                if (this.WMSession == null ||
                    !this.WMSession.aLoggedin)
                {
                    // Applies the current ServiceContext setting right before this login instead
                    // of relying on the value read in the constructor.
                    this.Setup64BitIDSupport();
                    this.WMConnection.LCID = this.LCID;

                    var wmIdentity = new WMOTOOLLib.WMUserIdentity
                    {
                        aPassword = credentials.Password,
                        aServerName = prinemexServer,
                        aUserName = credentials.Name,
                        aDomain = credentials.Domain
                    };

                    // Only the down-level name is traced; the password goes into the identity
                    // object alone.
                    LogUtils.Trace($"Try to login the connection '{ConnectionGuid}' with LCID={this.LCID}, ServerName={prinemexServer}, Username={credentials.GetDownLevelLogonName()}.");

                    // The as-cast yields null if the returned object lacks IWMSession6. LoggedIn
                    // then stays false and DisableIndexEvent does nothing.
                    this.WMSession = this.WMConnection.Login(wmIdentity) as PRINEMEXLib.IWMSession6;
                    this.LoggedIn = this.WMSession != null && this.WMSession.aLoggedin;

                    this.DisableIndexEvent ();

                    this.LastUsed = DateTime.Now;
                    this.MarkedForLogout = false;
                }
            }
            catch (Exception ex)
            {
                WindowsEventLogger.WriteEventLog(ex.Message, System.Diagnostics.EventLogEntryType.Error);
                GlobalLog.Logger.WriteError(ex);

                this.WMSession = null;

                throw;
            }
        }

        /// <summary>
        /// Setups the 64 bit identifier support.
        /// </summary>
        private void Setup64BitIDSupport()
        {
            if (this.WMConnection != null)
            {
                this.WMConnection.ClientSupports64BitID = ServiceContext.ClientSupports64BitID;
            }
        }

        #endregion
    }
}
