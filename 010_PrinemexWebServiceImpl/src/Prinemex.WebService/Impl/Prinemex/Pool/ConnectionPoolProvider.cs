namespace Prinemex.WebService.Connection.Impl
{
    using System;
    using System.Collections.Concurrent;
    using System.Collections.Generic;
    using System.Linq;

    using Prinemex.WebService.Authentication;
    using Prinemex.WebService.Logging;

    /// <summary>
    /// Specifies a provider interface which surports creating and retrieving prinemex connection pools.
    /// </summary>
    /// <typeparam name="T">
    /// The type of a prinemex connection.
    /// </typeparam>
    public abstract class ConnectionPoolProvider<T> : IDisposable where T : class, IConnection
    {
        /// <summary>
        /// Object specifying a thread syncronization.
        /// </summary>
        private static readonly object cacheLockObj = new object();

        /// <summary>
        /// The logging instance.
        /// </summary>
        protected readonly ILogging Logger;

        /// <summary>
        /// Represent a caching structure for connection pool usage.
        /// </summary>
        private readonly ConcurrentDictionary<string, Dictionary<string, ConnectionPool<T>>> connectionPoolCache =
            new ConcurrentDictionary<string, Dictionary<string, ConnectionPool<T>>>();

        /// <summary>
        /// Initializes a new instance of the <see cref="ConnectionPoolProvider{T}"/> class.
        /// </summary>
        /// <param name="logger">
        /// The logging instance.
        /// </param>
        /// <exception cref="ArgumentNullException">
        /// An exception of type <see cref="ArgumentNullException"/> is thrown, if the argument <paramref name="logger"/> is not specified.
        /// </exception>
        public ConnectionPoolProvider(ILogging logger)
        {
            // The cache lock is static, so every provider of the same T, not just this instance,
            // serializes on it.
            Logger = logger ?? throw new ArgumentNullException(nameof(logger));
        }

        /// <summary>
        /// Creates a <see cref="ConnectionPool{T}"/> instance.
        /// </summary>
        /// <returns>
        /// An instance of type <see cref="ConnectionPool{T}"/>.
        /// </returns>
        public abstract ConnectionPool<T> CreateConnectionPool();

        /// <summary>
        /// Retrives a list of all connection pools for the speciofied user.
        /// </summary>
        /// <param name="loginData">
        /// The login credentials for the requested connection.
        /// </param>
        /// <exception cref="ArgumentNullException">
        /// An exception of type <see cref="ArgumentNullException"/> is thrown, if the argument <paramref name="loginData"/> is not specified.
        /// </exception>
        /// <returns>
        /// The prinemex connection pool.
        /// </returns>
        public IEnumerable<ConnectionPool<T>> GetAllUserConnectionPools(ILoginData loginData)
        {
            var result = new List<ConnectionPool<T>>();

            if (loginData == null)
            {
                throw new ArgumentNullException(nameof(loginData));
            }

            string downLevelLogonName = loginData.GetDownLevelLogonName();

            // The inner maps are plain Dictionary objects, so every read and write of them goes
            // through cacheLockObj.
            lock (cacheLockObj)
            {
                if (this.connectionPoolCache.ContainsKey(downLevelLogonName))
                {
                    // A copy of the pools is returned, so callers can enumerate it without holding
                    // the lock.
                    result.AddRange(this.connectionPoolCache[downLevelLogonName].Values);
                }
            }

            return result;
        }

        /// <summary>
        /// Gets an instance of a prinemex connection pool.
        /// </summary>
        /// <param name="loginData">
        /// The login credentials for the requested connection.
        /// </param>
        /// <exception cref="ArgumentNullException">
        /// An exception of type <see cref="ArgumentNullException"/> is thrown, if the argument <paramref name="loginData"/> is not specified.
        /// </exception>
        /// <returns>
        /// The prinemex connection pool.
        /// </returns>
        public ConnectionPool<T> GetConnectionPool(ILoginData loginData)
        {
            if (loginData == null)
            {
                throw new ArgumentNullException(nameof(loginData));
            }

            string downLevelLogonName = loginData.GetDownLevelLogonName();

            string connectionKey = this.CreateConnectionKey(loginData);

            // A quick check before taking the lock. The ContainsKey checks inside repeat it, since
            // another thread may have created the pool in the meantime.
            if (!this.ConnectionPoolExists(downLevelLogonName, connectionKey))
            {
                lock (cacheLockObj)
                {
                    // TryAdd cannot lose a race here, because every addition to the cache happens
                    // under this same lock.
                    if (!this.connectionPoolCache.ContainsKey(downLevelLogonName))
                    {
                        // create user cache
                        this.connectionPoolCache.TryAdd(downLevelLogonName, new Dictionary<string, ConnectionPool<T>>());
                    }

                    if (!this.connectionPoolCache[downLevelLogonName].ContainsKey(connectionKey))
                    {
                        // create connection pool
                        this.connectionPoolCache[downLevelLogonName].Add(connectionKey, this.CreateConnectionPool());
                    }
                }
            }

            // Looked up again under the lock, so the pool returned is the one actually stored in
            // the cache.
            return this.FindConnectionPool(downLevelLogonName, connectionKey);
        }

        /// <summary>
        /// Puts a prinemex connections into the pool with the speciofied login credentials.
        /// </summary>
        /// <param name="loginData">
        /// The login credentials for the connection, wich should put into the pool.
        /// </param>
        /// <param name="connection">
        /// The connection instance, wich should put into the pool.
        /// </param>
        /// <exception cref="ArgumentNullException">
        /// An exception of type <see cref="ArgumentNullException"/> is thrown, if one of the arguments is not specified.
        /// </exception>
        public void PutConnectionIntoPool(ILoginData loginData, T connection)
        {
            if (loginData == null)
            {
                throw new ArgumentNullException(nameof(loginData));
            }

            if (connection == null)
            {
                throw new ArgumentNullException(nameof(connection));
            }

            // The user key comes from the connection's session user, not from loginData. An empty
            // name, as with no session, makes ConnectionPoolExists throw ArgumentException.
            string downLevelLogonName = connection.UserDownLevelLogonName;

            var connectionKey = this.CreateConnectionKey(loginData);

            if (!this.ConnectionPoolExists(downLevelLogonName, connectionKey))
            {
                lock (cacheLockObj)
                {
                    // Same double check as in GetConnectionPool; both paths must create pools the
                    // same way so that they find each other's entries.
                    if (!this.connectionPoolCache.ContainsKey(downLevelLogonName))
                    {
                        // create user cache
                        this.connectionPoolCache.TryAdd(downLevelLogonName, new Dictionary<string, ConnectionPool<T>>());
                    }

                    if (!this.connectionPoolCache[downLevelLogonName].ContainsKey(connectionKey))
                    {
                        // create connection pool
                        this.connectionPoolCache[downLevelLogonName].Add(connectionKey, this.CreateConnectionPool());
                    }
                }
            }

            ConnectionPool<T> connectionPool = this.FindConnectionPool(downLevelLogonName, connectionKey);

            if (connectionPool != null)
            {
                // Stamped as used, so the cleanup does not treat it as timed out right after it is
                // returned.
                connection.LastUsed = DateTime.Now;
                connectionPool.PutObject(connection);
            }
        }

        /// <summary>
        /// Tries to put a prinemex connections, wich was extracted from an existing couple of <see cref="System.IdentityModel.Tokens.SecurityToken"/>
        /// and <see cref="IPrinemexConnection"/>, into the pool with the speciofied login credentials by an <see cref="IAuthenticationContext"/> instance.
        /// </summary>
        /// <param name="authenticationContext">
        /// The login credentials for the connection, wich should put into the pool.
        /// </param>
        /// <param name="connection">
        /// The prinemex connection, wich should put into the pool.
        /// </param>
        /// <exception cref="ArgumentNullException">
        /// An exception of type <see cref="ArgumentNullException"/> is thrown, if one of the arguments is not specified.
        /// </exception>
        /// <returns><c>True</c> if connection was put into pool successfull; otherwise, <c>false</c>.</returns>
        public bool TryPutConnectionIntoPool(IAuthenticationContext authenticationContext, T connection)
        {
            if (authenticationContext == null)
            {
                throw new ArgumentNullException(nameof(authenticationContext));
            }

            if (authenticationContext.LoginCredentials == null)
            {
                throw new ArgumentNullException("LoginCredentials");
            }

            var downLevelLogonName = authenticationContext.LoginCredentials.GetDownLevelLogonName();

            var conncectionKey = this.CreateConnectionKey(authenticationContext.LoginCredentials);

            // Unlike PutConnectionIntoPool, this never creates a pool; it returns false when none
            // exists for these credentials.
            ConnectionPool<T> connectionPool = this.FindConnectionPool(downLevelLogonName, conncectionKey);
            if (connectionPool != null)
            {
                // A null connection still throws ArgumentNullException from PutObject. True is
                // returned even when PutObject releases the connection because the pool is full.
                connectionPool.PutObject(connection);
                return true;
            }

            return false;
        }

        /// <summary>
        /// Indicates whether the connection pool exisit from the user and connection key.
        /// </summary>
        /// <param name="userKey">
        /// The user key.
        /// </param>
        /// <param name="connectionKey">
        /// The connection key.
        /// </param>
        /// <exception cref="ArgumentException">
        /// An exception of type <see cref="ArgumentException"/> is thrown, if one of the arguments is not specified.
        /// </exception>
        /// <returns>
        /// <c>True</c> if pool exists; otherwise, <c>false</c>.
        /// </returns>
        public bool ConnectionPoolExists(string userKey, string connectionKey)
        {
            // Empty keys are rejected with an exception rather than reported as a missing pool.
            if (string.IsNullOrWhiteSpace(userKey))
            {
                throw new ArgumentException($"'{nameof(userKey)}' cannot be null or whitespace", nameof(userKey));
            }

            if (string.IsNullOrWhiteSpace(connectionKey))
            {
                throw new ArgumentException($"'{nameof(connectionKey)}' cannot be null or whitespace", nameof(connectionKey));
            }

            return this.FindConnectionPool(userKey, connectionKey) != null;
        }

        /// <summary>
        /// Looks up the connection pool of a user and connection key under the cache lock.
        /// </summary>
        /// <returns>The connection pool, or null if there is none.</returns>
        private ConnectionPool<T> FindConnectionPool(string userKey, string connectionKey)
        {
            lock (cacheLockObj)
            {
                Dictionary<string, ConnectionPool<T>> userConnectionPools;
                ConnectionPool<T> connectionPool;
                // Null when either the user key or the connection key is absent.
                return this.connectionPoolCache.TryGetValue(userKey, out userConnectionPools) && userConnectionPools.TryGetValue(connectionKey, out connectionPool)
                    ? connectionPool
                    : null;
            }
        }

        /// <summary>
        /// Creates a simple connection key wich is used by a inner caching object.
        /// </summary>
        /// <param name="loginData">The login credentials for the requested connection.</param>
        /// <returns>a string value wich represent a caching key.</returns>
        public string CreateConnectionKey(ILoginData loginData)
        {
            // The key is the string form of the hash code of a LoginData copy holding domain,
            // name, password and server. Within one user, two logins share a pool when these hash
            // codes are equal. loginData is dereferenced without a null check.
            return new Authentication.Impl.LoginData
            {
                Domain = loginData.Domain,
                Name = loginData.Name,
                Password = loginData.Password,
                WMServer = loginData.WMServer
            }.GetHashCode().ToString();
        }

        /// <summary>
        /// Performs application-defined tasks associated with freeing, releasing, or 
        /// resetting unmanaged resources.
        /// </summary>
        public void Dispose()
        {
            // Checked again inside the lock. Each pool is disposed, stopping its timer and
            // releasing its connections, before the maps are emptied.
            if (this.connectionPoolCache != null)
            {
                lock (cacheLockObj)
                {
                    if (this.connectionPoolCache != null)
                    {
                        foreach (string userKey in this.connectionPoolCache.Keys)
                        {
                            foreach (string connectionKey in this.connectionPoolCache[userKey].Keys)
                            {
                                this.connectionPoolCache[userKey][connectionKey].Dispose();
                            }

                            this.connectionPoolCache[userKey].Clear();
                        }

                        this.connectionPoolCache.Clear();
                    }
                }
            }
        }
    }
}
