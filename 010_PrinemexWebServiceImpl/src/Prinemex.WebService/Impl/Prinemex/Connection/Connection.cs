namespace Prinemex.WebService.Connection.Impl
{
    using System;

    using Prinemex.WebService.Authentication;
    using Prinemex.WebService.Logging;

    /// <summary>
    /// This class represents a prinemex connection.
    /// </summary>
    public abstract class Connection : IConnection
    {
		/// <summary>
		/// Shared by Login and Logout: once released, a connection cannot be used again, while a
		/// second Release simply returns.
		/// </summary>
		private const string ALREADY_RELEASED_ERROR_MESSAGE = "The connection is already in released state and can not be used anymore.";

		/// <summary>
		/// The logging instance.
		/// </summary>
		protected readonly ILogging Logger;

		/// <summary>
		/// Gets the down-level name of the user.
		/// </summary>
		/// <value>The down-level name of the user.</value>
		public abstract string UserDownLevelLogonName
        {
            get;
        }

        /// <summary>
        /// Logs in the user.
        /// </summary>
        /// <param name="authenticationContext">
        /// The authentication context.
        /// </param>
        protected abstract void ExecuteLogin(IAuthenticationContext authenticationContext);

        /// <summary>
        /// Logs out the user.
        /// </summary>
        protected abstract void ExecuteLogout();

        /// <summary>  
        /// Gets a value indicating whether is cacheable.
        /// </summary>
        /// <value>
        /// <c>True</c> if is cacheable; otherwise, <c>false</c>.
        /// </value>
        public bool IsCacheable { get; set; }

        /// <summary>  
        /// Gets or sets the identifier.
        /// </summary>
        /// <value>
        /// The identifier.
        /// </value>
        public Guid ConnectionGuid { get; set; }

        /// <summary>  
        /// Gets or sets the LCID.
        /// </summary>
        /// <value>
        /// The LCID.
        /// </value>
        public int LCID { get; set; }

        /// <summary>  
        /// Gets or sets a DateTime value wich represent the timestamp when the session [Prinemex] was used last time.
        /// </summary>
        /// <value>
        /// The DateTime value wich represent the timestamp when the session [Prinemex] was used last time.
        /// </value>
        public DateTime LastUsed { get; set; }

        /// <summary>  
        /// Gets a TimeSpan value which represents the timespan since the last session [Prinemex] usage.
        /// </summary>
        /// <value>
        /// The TimeSpan value which represents the timespan since the last session [Prinemex] usage.
        /// </value>
        public TimeSpan TimeSinceLastUsage
        {
            get
            {
                // Both sides use local time, as LastUsed is always set with DateTime.Now, so the
                // pool's timeout checks compare like with like.
                return DateTime.Now - LastUsed;
            }
        }

        /// <summary>
        /// Gets a value indicating whether the connection was marked for logout.
        /// </summary>
        /// <value><c>True</c> if this connection was marked for session logout; otherwise, <c>false</c>.</value>
        public bool MarkedForLogout { get; internal set; }

        /// <summary>  
        /// Gets a value indicating whether the session is logged in.
        /// </summary>
        /// <value>
        /// <c>True</c> if session is logged in; otherwise, <c>false</c>.
        /// </value>
        public bool LoggedIn { get; protected set; }

        /// <summary>  
        /// Gets a value indicating whether the BTDSession object was already release completelly.
        /// </summary>
        /// <value>
        /// <c>True</c> if the BTDSession object was already released; otherwise, <c>false</c>.
        /// </value>
        public bool IsReleased { get; protected set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="Connection"/> class.
        /// </summary>
        /// <param name="logger">
        /// The logging instance.
        /// </param>
        /// <exception cref="ArgumentNullException">
        /// An exception of type <c>ArgumentNullException</c> is thrown, if the argument <paramref name="logger"/> is null.
        /// </exception>
        public Connection(ILogging logger)
        {
            // Each instance gets a new identifier; LCID stays 0 until the caller sets one, and
            // connections start out cacheable.
            ConnectionGuid = Guid.NewGuid();
            LCID = 0;
            LastUsed = DateTime.Now;
            Logger = logger ?? throw new ArgumentNullException(nameof(logger));
            IsCacheable = true;
        }

        /// <summary>
        /// Logins the user session.
        /// </summary>
        /// <param name="authenticationContext">
        /// The user authentication context instance.
        /// </param>
        /// <exception cref="ArgumentNullException">
        /// An exception of type <c>ArgumentNullException</c> is thrown, if the argument <paramref name="authenticationContext"/> is null.
        /// </exception>
        /// <exception cref="InvalidOperationException">
        /// An exception of type <c>InvalidOperationException</c> is thrown, if the session was already released.
        /// </exception>
        public void Login(IAuthenticationContext authenticationContext)
        {
            if (authenticationContext == null)
            {
                // throw error - argument is null
                throw new ArgumentNullException(nameof(authenticationContext));
            }

            if (IsReleased)
            {
                throw new InvalidOperationException(ALREADY_RELEASED_ERROR_MESSAGE);
            }

            // LastUsed and MarkedForLogout are reset only after ExecuteLogin returns; if it
            // throws, the connection keeps its previous state.
            ExecuteLogin(authenticationContext);

            LastUsed = DateTime.Now;

            MarkedForLogout = false;
        }

        /// <summary>
        /// Logouts the user session.
        /// </summary>
        /// <exception cref="InvalidOperationException">
        /// An exception of type <c>InvalidOperationException</c> is thrown, if the session was already released.
        /// </exception>
        public void Logout()
        {
            if (IsReleased)
            {
                throw new InvalidOperationException(ALREADY_RELEASED_ERROR_MESSAGE);
            }

            // Logout does not end the session. It only marks the connection, and the pool releases
            // it once it has been idle for the after-logout period.
            LastUsed = DateTime.Now;

            MarkedForLogout = true;
        }

        /// <summary>
        /// Releases the connection.
        /// </summary>
        public void Release()
        {
			// Idempotent: a repeated Release returns here without logging out again.
			if (IsReleased)
			{
				return;
			}

            Logger.Write($"Release the connection '{ConnectionGuid}'", LogLevel.Trace);

            // IsReleased is set only after ExecuteLogout returns. If logout throws, the connection
            // stays unreleased and a later Release tries again.
            ExecuteLogout();

            IsReleased = true;
        }

        /// <summary>
        /// Performs application-defined tasks associated with freeing, releasing, or 
        /// resetting unmanaged resources.
        /// </summary>
        public virtual void Dispose()
        {
            // An unreleased connection only has its idle clock reset, so it stays usable. A
            // released one gets ExecuteLogout again, which PrinemexConnection turns into a no-op
            // through its LoggedIn check.
            if (IsReleased)
            {
                ExecuteLogout();
            }
            else
            {
                LastUsed = DateTime.Now;
            }
        }
    }
}
