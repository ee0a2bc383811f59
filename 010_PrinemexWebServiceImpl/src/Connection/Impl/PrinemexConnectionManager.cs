using System;
using Prinemex.WebService.Authentication;
using Prinemex.WebService.Authentication.Impl;
using Prinemex.WebService.Context;
using Prinemex.WebService.Context.Impl;
using Prinemex.WebService.Impl.Config;
using Prinemex.WebService.Impl.Workflow;
using Prinemex.WebService.Logging;
using Prinemex.WebService.Logging.Impl;
using Prinemex.WebService.Common;

namespace Prinemex.WebService.Connection.Impl
{
  /// <summary>
  /// This class manages the available prinemex connections. It provides either
  /// current, cached connections or service connections. 
  /// </summary>
  public class PrinemexConnectionManager
  {
    /// <summary>
    /// Internal cache for holding the different prinemex connections per authentication context.
    /// </summary>
    private static readonly PrinemexConnectionPoolProvider prinemexConnectionPoolProvider = new PrinemexConnectionPoolProvider(GlobalLog.Logger, new PrinemexConnectionProvider(GlobalLog.Logger));

    /// <summary>
    /// Internal cache for holding the different workflow connections per authentication context.
    /// </summary>
    private static readonly WorkflowConnectionPoolProvider workflowConnectionPoolProvider = new WorkflowConnectionPoolProvider(GlobalLog.Logger, new WorkflowConnectionProvider(GlobalLog.Logger));

    /// <summary>
    /// Read only object for locking of the cache object.
    /// </summary>
    private static readonly object cacheLockObj = new object();


    /// <summary>
    /// This prinemex connection represents a service connection that can be used in places where no authentication values are available.
    /// </summary>
    /// <value>
    /// The service connection.
    /// </value>
    public static IPrinemexConnection ServiceConnection
    {
      // Created once on first access through Lazy with the default thread-safe mode. If creation
      // throws, Lazy caches that exception and rethrows it on every later access.
      get { return serviceConnection.Value; }
    }

    /// <summary>
    /// Gets a prinemex connection from the current request context.
    /// </summary>
    /// <value>
    /// The current request connection.
    /// </value>
    public static IPrinemexConnection RequestConnection
    {
      // Resolved through AuthenticationContext.Current on every access.
      get { return GetPrinemexConnection(); }
    }

    /// <summary>
    /// Gets a prinemex workflow connection from the current request context.
    /// </summary>
    /// <value>
    /// The current request connection.
    /// </value>
    public static IWorkflowConnection RequestWorkflowConnection
    {
      get { return GetWorkflowConnection(); }
    }

    /// <summary>
    /// The lazy instanciated service connection uses the identity of the service to get a connection to the server.
    /// </summary>
    private static readonly Lazy<IPrinemexConnection> serviceConnection =
      new Lazy<IPrinemexConnection>(() => CreateServiceConnection(GlobalLog.Logger));

    /// <summary>
    /// Gets a prinemex connection using the current authentication context.
    /// </summary>
    /// <returns>An initialized prinemex connection for the current user.</returns>
    public static PrinemexConnection GetPrinemexConnection()
    {
      return GetPrinemexConnection(AuthenticationContext.Current);
    }

    /// <summary>
    /// Cleans up the current call context by pushing winream connections back into the connection pool
    /// (if they support caching), otherwise they will be released.
    /// </summary>
    public static void CleanUpCallContext(IAuthenticationContext authContext)
    {
      // Putting the current connections back into the pool.
      IPrinemexConnection connection = RequestContext.Current.RequestConnection;
      if (connection != null)
      {
        // The slot is cleared first, so the request no longer holds a connection that is about to
        // be pooled or released.
        RequestContext.Current.RequestConnection = null;

        // A non-cacheable connection is never offered to the pool; one the pool refuses is
        // released instead.
        if (!connection.IsCacheable || !prinemexConnectionPoolProvider.TryPutConnectionIntoPool(authContext, connection))
        {
          connection.Release();
        }
      }

      // Only IRequestContext5 carries a workflow connection, so older request contexts skip this
      // part.
      IRequestContext5 requestContext = RequestContext.Current as IRequestContext5;
      if (requestContext != null)
      {
        IWorkflowConnection workflowConnection = requestContext.RequestWorkflowConnection;
        if (workflowConnection != null)
        {
          requestContext.RequestWorkflowConnection = null;

          if (!workflowConnection.IsCacheable || !workflowConnectionPoolProvider.TryPutConnectionIntoPool(authContext, workflowConnection))
          {
            workflowConnection.Release();
          }
        }
      }
    }

    /// <summary>
    /// Puts the connection back to the cached pool.
    /// </summary>
    /// <param name="connection">The connection.</param>
    /// <param name="credentials">The credentials.</param>
    internal static void PutConnectionIntoPool(IPrinemexConnection connection, ILoginData credentials)
    {
      if (connection == null)
      {
        throw new ArgumentNullException("connection");
      }
      if (credentials == null)
      {
        throw new ArgumentNullException("credentials");
      }
      // A non-cacheable connection is ignored here, neither pooled nor released.
      if (connection.IsCacheable)
      {
        prinemexConnectionPoolProvider.PutConnectionIntoPool(credentials, connection);
      }
    }

    /// <summary>
    /// Creates a prinemex connection based on the identity the webservice works in.
    /// </summary>
    /// <returns></returns>
    private static IPrinemexConnection CreateServiceConnection(ILogging logger)
    {
      // Runs inside the Lazy factory and uses the process's Windows identity instead of request
      // credentials.
      var authContext = CreateServiceContext(logger);
      if (authContext == null)
      {
        throw new Exception("The service context was null.");
      }

      try
      {
        // The LCID comes from whichever request first touches ServiceConnection, and the cached
        // connection keeps it.
        var lcid = RequestContext.Current.LCID;
        var connection = GetConnectionFromPool(authContext, lcid);
        if (connection != null)
        {
          TryLoginConnection(connection, authContext, lcid);
        }
        return connection;
      }
      catch (Exception ex)
      {
        var errorMessage = GetAuthenticationErrorMessage(ex);
        logger.Write(errorMessage, LogLevel.ERROR);
        logger.WriteError(ex);
        // The thrown exception carries only the mapped message; the original exception is logged
        // just above.
        throw new Exception(errorMessage);
      }
    }

    /// <summary>
    /// Gets the authentication error message.
    /// </summary>
    /// <param name="exception">The exception.</param>
    /// <returns></returns>
    private static string GetAuthenticationErrorMessage(Exception exception)
    {
      // Null gives an empty string. The known HResults map to fixed texts, and any other HResult
      // passes the exception message through.
      if (exception == null)
      {
        return string.Empty;
      }

      if (exception.HResult == HResultConstants.MAX_LICENSES_REACHED)
      {
        return string.Format("Connection failed: Maximum number of licenses reached.");
      }
      else if (exception.HResult == HResultConstants.UNKNOWN_USERNAME_OR_PASSWORD)
      {
        return string.Format("Connection failed: Invalid user.");
      }
      else if (exception.HResult == -2147215992)
      {
        return string.Format("Connection to the server failed.");
      }

      return exception.Message;
    }

    /// <summary>
    /// Get the authetication context of the current process.
    /// </summary>
    /// <param name="logger">The logger.</param>
    /// <returns></returns>
    private static IAuthenticationContext CreateServiceContext(ILogging logger)
    {
      var identity = System.Security.Principal.WindowsIdentity.GetCurrent();

      if (identity == null)
      {
        var message = "PrinemexConnectionManager.CreateServiceContext(): The process identity can not be fetched.";
        logger.Write(message, LogLevel.FATAL);
        return null;
      }

      AuthenticationContext authContext = new AuthenticationContext()
                                          {
                                            // WindowsIdentity instead of LogonUser authentication
                                            AuthenticationMode = EAuthenticationModes.WindowsIdentity,
                                            Identity = System.Security.Principal.WindowsIdentity.GetCurrent()
                                          };
      // The login name is the process identity's name, and the server comes from ServiceContext.
      authContext.LoginCredentials.Name = identity.Name;
      authContext.LoginCredentials.WMServer = ServiceContext.PrinemexServer;
      authContext.PrinemexServer = ServiceContext.PrinemexServer;

      return authContext;
    }

    /// <summary>
    /// Gets a prinemex workflow connection using the current authentication context.
    /// </summary>
    /// <returns>An initialized prinemex workflowconnection for the current user.</returns>
    private static IWorkflowConnection GetWorkflowConnection()
    {
      var currentAuthenticationContext = AuthenticationContext.Current;
      var reqContext2 = RequestContext.Current as IRequestContext5;
      // Without IRequestContext5 there is no slot to cache a workflow connection, so null is
      // returned.
      if (reqContext2 == null)
      {
        GlobalLog.Logger.Write(
          "PrinemexConnectionManager.GetWorkflowConnection: Invalid request context: The version of the request context is too low!",
          LogLevel.ERROR);
        return null;
      }
      IWorkflowConnection prinemexConnection = reqContext2.RequestWorkflowConnection;
      if (prinemexConnection == null)
      {
        // Pools are keyed by the current context's login credentials; the connection is cached on
        // the request so later calls in the same request reuse it.
        var connectionPool = workflowConnectionPoolProvider.GetConnectionPool(currentAuthenticationContext.LoginCredentials);
        if (connectionPool != null)
        {
          var connectionPoolRetrieveOptions = new ConnectionPoolRetrieveOptions() { CreateNew = true };
          prinemexConnection = connectionPool.GetObject(connectionPoolRetrieveOptions);
          reqContext2.RequestWorkflowConnection = prinemexConnection;
        }
      }

      if (prinemexConnection != null)
      {
        // No LCID is passed, so workflow logins keep the connection's own locale.
        TryLoginConnection(prinemexConnection, currentAuthenticationContext);
      }
      return prinemexConnection;
    }

    /// <summary>
    /// Gets a prinemex connection using the authentication context provided.
    /// </summary>
    /// <param name="authContext">The authentication context.</param>
    /// <returns>An initialized prinemex connection for the user represented by the authentication context.</returns>
    public static PrinemexConnection GetPrinemexConnection(IAuthenticationContext authContext)
    {
      // Check whether to authentication context is null.
      if (authContext == null || authContext.LoginCredentials == null)
      {
        GlobalLog.Logger.Write(
          "PrinemexConnectionManager.GetPrinemexConnection: The given credentials are null!", LogLevel.ERROR);
        return null;
      }
      // Cache current request context in special var to reduce code.
      IRequestContext requestContext = RequestContext.Current;
      var LCID = RequestContext.Current.LCID;

      // Get the prinemex connection from the current request context.
      PrinemexConnection prinemexConnection = requestContext.RequestConnection as PrinemexConnection;

      // Only the first call per request uses the pool. Because of the "as" cast, a stored
      // connection of another IPrinemexConnection type counts as absent and is replaced.
      if (prinemexConnection == null)
      {
        // With no pool this stores null, so the next call tries the pool again.
        prinemexConnection = GetConnectionFromPool(authContext, LCID);
        RequestContext.Current.RequestConnection = prinemexConnection;
      }

      if (prinemexConnection != null)
      {
        TryLoginConnection(prinemexConnection, authContext, LCID);
      }

      return prinemexConnection;
    }

    /// <summary>
    /// Takes a prinemex connection for the user represented by the authentication context out of its connection pool.
    /// </summary>
    /// <param name="authContext">The authentication context.</param>
    /// <param name="lcid">The LCID the connection should have.</param>
    /// <returns>The pooled or a new connection; null if there is no connection pool.</returns>
    private static PrinemexConnection GetConnectionFromPool(IAuthenticationContext authContext, int? lcid)
    {
      var connectionPool = prinemexConnectionPoolProvider.GetConnectionPool(authContext.LoginCredentials);
      if (connectionPool == null)
      {
        // No pool for these credentials yields a null connection, and the callers check for that.
        return null;
      }
      var connectionPoolRetrieveOptions = new ConnectionPoolRetrieveOptions() { CreateNew = true, LCID = lcid };
      return connectionPool.GetObject(connectionPoolRetrieveOptions) as PrinemexConnection;
    }

    /// <summary>
    /// Logs out every pooled Prinemex and workflow connection for the credentials, then the
    /// connections held by the current request.
    /// </summary>
    public static void LogoutAllConnections(IAuthenticationContext authenticationContext)
    {
      if (authenticationContext == null)
      {
        throw new ArgumentNullException("authenticationContext");
      }

      var prinemexConnectionPools = prinemexConnectionPoolProvider.GetAllUserConnectionPools(authenticationContext.LoginCredentials);
      if (prinemexConnectionPools != null)
      {
        foreach (var prinemexConnectionPool in prinemexConnectionPools)
        {
          lock (cacheLockObj)
          {
            if (prinemexConnectionPool != null)
            {
              // Monitor locks are re-entrant, so taking the same lock again here does not block.
              lock (cacheLockObj)
              {
                prinemexConnectionPool.LogoutAllConnections();
              }
            }
          }
        }
      }

      var currentPrinemexConnection = RequestContext.Current.RequestConnection;
      if (currentPrinemexConnection != null)
      {
        // The connection is logged out but stays in the request slot; TryLoginConnection logs it
        // in again if it is used later in the request, since it checks LoggedIn.
        currentPrinemexConnection.Logout();
      }

      // Workflow
      var workflowConnectionPools = workflowConnectionPoolProvider.GetAllUserConnectionPools(authenticationContext.LoginCredentials);
      if (workflowConnectionPools != null)
      {
        foreach (var workflowConnectionPool in workflowConnectionPools)
        {
          lock (cacheLockObj)
          {
            if (workflowConnectionPool != null)
            {
              lock (cacheLockObj)
              {
                workflowConnectionPool.LogoutAllConnections();
              }
            }
          }
        }
      }

      var requestContext = RequestContext.Current as IRequestContext5;
      if (requestContext != null)
      {
        var currentWorkflowConnection = requestContext.RequestWorkflowConnection;
        if (currentWorkflowConnection != null)
        {
          currentWorkflowConnection.Logout();
        }
      }
    }

    /// <summary>
    /// Tries to login the current connection.
    /// </summary>
    /// <param name="connection">Connection to logging in.</param>
    /// <param name="authenticationContext">The authentication context.</param>
    /// <param name="lcid">The LCID.</param>
    private static void TryLoginConnection(IConnection connection, IAuthenticationContext authenticationContext, int? lcid = null)
    {
      // The LCID is applied only before a fresh login, so a connection that is already logged in
      // keeps its locale. LastUsed is set in local time on every call.
      if (connection != null)
      {
        // Check if we are already connected or need to establish a server connection.
        if (!connection.LoggedIn)
        {
          // Set the locale.
          if (lcid != null)
          {
            connection.LCID = lcid.Value;
          }
          // Establish the connection to the server.
          connection.Login(authenticationContext);
        }

        // Update the last used of the connection.
        connection.LastUsed = DateTime.Now;
      }
    }

    #region IDisposable

    /// <summary>
    /// Calls the dispose method on the connection pool providers.
    /// </summary>
    public void Dispose()
    {
      // Disposes the static providers shared by the whole process, so any instance calling this
      // affects every caller of the manager.
      lock (cacheLockObj)
      {
        if (prinemexConnectionPoolProvider != null)
        {
          prinemexConnectionPoolProvider.Dispose();
        }
        if (workflowConnectionPoolProvider != null)
        {
          workflowConnectionPoolProvider.Dispose();
        }
      }
    }

    #endregion
  }
}
