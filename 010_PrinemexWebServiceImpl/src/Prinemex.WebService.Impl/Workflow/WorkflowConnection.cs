/*
 * Pairs a workflow COM session with a document connection so that workflow calls run on a session
 * that is already logged in. ExecuteLogin builds a PrinemexConnection tagged with the workflow
 * module id and the request's LCID, and logs it in. It then creates the workflow session from its
 * ProgID, locally or on the configured server, and logs that session in on the connection's
 * WMSession. ExecuteLogout works in reverse: it logs out and releases the workflow session first,
 * then logs out the document session. WMWFSession, PrinemexConnection and LoggedIn together record
 * which of these steps have completed.
 */
using System;
using System.Diagnostics;
using System.Runtime.InteropServices;
using Prinemex.WebService.Authentication;
using Prinemex.WebService.Authentication.Impl;
using Prinemex.WebService.Common.Impl;
using Prinemex.WebService.Configuration.Impl;
using Prinemex.WebService.Connection;
using Prinemex.WebService.Connection.Impl;
using Prinemex.WebService.Context.Impl;
using Prinemex.WebService.Errors;
using Prinemex.WebService.Logging;
using Prinemex.WebService.Logging.Impl;
using WMMsgHandler;
using WMOFlowLib;

namespace Prinemex.WebService.Impl.Workflow
{
    public class WorkflowConnection : Connection.Impl.Connection, IWorkflowConnection
    {
        #region Private Constants

        private const string WORKFLOW_PROGRAM_ID = "WMOFlow.WMWFSession";

        /// <summary>
        /// ExecuteLogin's helper shifts this into the top byte: 26 &lt;&lt; 24 = 0x1A000000 =
        /// 436207616.
        /// </summary>
        private const int WORKFLOW_MODULE_ID = 26;

        #endregion

        #region Implementation of IWorkflowConnection

        public IWMWFSession WMWFSession { get; private set; }

        /// <summary>
        /// Assigned only after the workflow session has logged in, so it stays null if any earlier
        /// login step throws.
        /// </summary>
        public IPrinemexConnection PrinemexConnection { get; private set; }

        /// <summary>
        /// Gets the down level name of the user, in the form DOMAIN\USER.
        /// </summary>
        /// <value>
        /// The user down level name of the user, in the form DOMAIN\USER.
        /// </value>
        public override string UserDownLevelLogonName
        {
            get
            {
                // Gives an empty string when there is no session or the session has no user;
                // otherwise Domain "DOM" and Name "USER" give "DOM\USER".
                if (this.WMWFSession != null)
                {
                    WMWFUser user = this.WMWFSession.GetUser();
                    if (user != null)
                    {
                        return string.Format("{0}\\{1}", user.Domain, user.Name);
                    }
                }

                return string.Empty;
            }    
        }

        #endregion

        public WorkflowConnection(ILogging logger) :
            base(logger)
        {
        }

        #region Protected overridden methods

        /// <summary>
        /// Executes the login for the given user. This method should be overridden in the inheriting class.
        /// </summary>
        /// <param name="authenticationContext">The authentication context informations.</param>
        protected override void ExecuteLogin(IAuthenticationContext authenticationContext)
        {
            // A connection that already has a session and is logged in skips the whole login.
            if (this.WMWFSession == null ||
                !this.LoggedIn)
            {
                if (this.PrinemexConnection == null)
                {
                    IPrinemexConnection prinemexConnection = this.CreateWorkflowPrinemexConnection();

                    if (prinemexConnection != null)
                    {
                        GlobalLog.Logger.Write(string.Format("Login the prinemex session for connection '{0}'", prinemexConnection.ConnectionGuid));
                        // Logs in with AuthenticationContext.Current, not with the
                        // authenticationContext parameter.
                        prinemexConnection.Login(Prinemex.WebService.Authentication.Impl.AuthenticationContext.Current);

                        GlobalLog.Logger.Write(string.Format("Create a workflow session for connection '{0}'", this.ConnectionGuid));
                        // CreateWorkflowSession also assigns WMWFSession itself and returns null
                        // when the ProgID cannot be resolved.
                        this.WMWFSession = this.CreateWorkflowSession();
                        if (this.WMWFSession == null)
                        {
                            this.LoggedIn = false;

                            throw new WebServiceException("The workflow session could not be created.", ErrorCodes.WorkflowSessionCouldCreateError);
                        }

                        GlobalLog.Logger.Write(string.Format("Login the workflow session for connection '{0}'", this.ConnectionGuid));
                        // The workflow session is bound to the document session's WMSession, so
                        // the document login has to come first.
                        this.WMWFSession.Login(prinemexConnection.WMSession);
                        this.LoggedIn = true;
                        this.PrinemexConnection = prinemexConnection;

                        if (ServiceContext.LogLevel >= LogLevel.Debug)
                        {
                            GlobalLog.Logger.Write(string.Format("Workflow session logged in for user '{0}'", this.UserDownLevelLogonName));
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Processes the logout procedure for the user.
        /// </summary>
        protected override void ExecuteLogout()
        {
            if (this.LoggedIn)
            {
                this.LastUsed = DateTime.Now;

                if (this.WMWFSession != null)
                {
                    GlobalLog.Logger.Write(string.Format("Logout the workflow session for connection '{0}'", this.ConnectionGuid));
                    // Logout is called while the COM reference is still valid; then the reference
                    // is released and cleared so that later checks see no session.
                    this.WMWFSession.Logout();

                    Marshal.ReleaseComObject(this.WMWFSession);
                    this.WMWFSession = null;
                }

                // The document session is logged out last, because the workflow session was logged
                // in on it.
                if (this.PrinemexConnection != null &&
                    this.PrinemexConnection.WMSession != null)
                {
                    GlobalLog.Logger.Write(string.Format("Logout the prinemex session for connection '{0}'", this.PrinemexConnection.ConnectionGuid));
                    this.PrinemexConnection.WMSession.Logout();
                    this.PrinemexConnection = null;
                }

                this.LoggedIn = false;
            }
        }

        #endregion

        #region Private Help

        /// <summary>
        /// Creates the workflow prinemex session.
        /// </summary>
        /// <returns></returns>
        private IPrinemexConnection CreateWorkflowPrinemexConnection()
        {
            var prinemexConnection = new PrinemexConnection(this.Logger);

            // Puts the module id into the high byte of ModuleId.
            prinemexConnection.WMConnection.ModuleId = WORKFLOW_MODULE_ID << 24;

            //// Tweak: If the LCID has be set to the context of the current request, use to one for the prinemex session.
            if (RequestContext.Current.LCID.HasValue)
            {
                // Without a request LCID, the connection keeps its own default.
                prinemexConnection.LCID = RequestContext.Current.LCID.Value;
            }

            return prinemexConnection;
        }

        /// <summary>
        /// Create the local or remote workflow session.
        /// </summary>
        /// <returns></returns>
        private IWMWFSession CreateWorkflowSession()
        {
            // A null setting makes Trim throw inside the try, so it ends as a logged error and a
            // null result.
            string workflowServer = ServiceContext.WorkflowServer;

            Type type;

            try
            {
                // Comparison ignores surrounding spaces and case, so " LocalHost " creates a local
                // session; any other value is used as a remote machine name.
                if (workflowServer.Trim().ToLower() == "localhost")
                {
                    //// Create a local workflow session
                    type = Type.GetTypeFromProgID(WORKFLOW_PROGRAM_ID, true);
                }
                else
                {
                    type = Type.GetTypeFromProgID(WORKFLOW_PROGRAM_ID, workflowServer, true);
                }
            }
            catch (Exception ex)
            {

                this.Logger.WriteError(ex);
                type = null;
            }

            // On failure the error goes to the Windows event log and the global log, and null is
            // returned, which makes ExecuteLogin throw.
            if (type == null)
            {
                string errMessage = string.Format("WorkflowConnection: Can not get type from ProgID '{0}' !", WORKFLOW_PROGRAM_ID);

                WindowsEventLogger.WriteEventLog(errMessage, EventLogEntryType.Error);
                GlobalLog.Logger.Write(errMessage, LogLevel.Error);
            }
            else
            {
                object program = Activator.CreateInstance(type, true);

                // The as-cast leaves WMWFSession null if the created object does not implement
                // IWMWFSession.
                this.WMWFSession = program as IWMWFSession;

                if (ServiceContext.LogLevel >= LogLevel.Debug)
                {
                    object obj = GetServerParam(this.WMWFSession);

                    GlobalLog.Logger.Write(string.Format("Workflow server: {0}", obj));
                }
            }

            return this.WMWFSession;
        }

        /// <summary>
        /// Returns the session's "ServerName" parameter, with null or DBNull both mapped to null;
        /// it is used only for debug logging.
        /// </summary>
        private static object GetServerParam(IWMWFSession workflowSession)
        {
            object serverParam = workflowSession.GetUGParameter("ServerName");

            if ((serverParam != null) &&
                serverParam != System.DBNull.Value)
            {
                return serverParam;
            }

            return null;
        }

        #endregion
    }
}
