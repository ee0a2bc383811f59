namespace Prinemex.WebService.Connection.Impl
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Linq;
    using System.Timers;

    using Prinemex.WebService.Caching;
    using Prinemex.WebService.Caching.Impl;
    using Prinemex.WebService.Logging;
    using Prinemex.WebService.Logging.Impl;

    /// <summary>
    /// Represents a prinemex connection pool container.
    /// </summary>
    /// <typeparam name="T">The type of connections managed by this connection pool.</typeparam>
    public class ConnectionPool<T> : IConnectionPool<T> where T : class, IConnection
    {
        /// <summary>
        /// Represents a clean up timer.
        /// </summary>
        private static Timer cleanUpTimer;

        /// <summary>
        /// The logging instance.
        /// </summary>
        private readonly ILogging logger;

        /// <summary>
        /// Indicates whether the <see cref="ConnectionPool{T}"/> was already disposed.
        /// </summary>
        private bool isDisposed = false;

        /// <summary>
        /// Represents a object transport level of this connection pool.
        /// </summary>
        private IObjectPool<T> objectPool;

        /// <summary>
        /// Represents the limit of count of object in <see cref="ConnectionPool{T}"/>.
        /// </summary>
        private int limit;

        /// <summary>
        /// Represents a timespan in witch a user session should finish.
        /// </summary>
        private TimeSpan connectionAfterLogoutDuration;

        /// <summary>
        /// Represents a timespan in witch a user session should finish.
        /// </summary>
        private TimeSpan connectionTimeoutDuration;

        /// <summary>
        /// Timer interval of <see cref="cleanUpTimer"/> object.
        /// </summary>
        private static readonly double cleanUpTimerInterval = 30000.0; //// 30 seconds

        /// <summary>
        /// Initializes a new instance of the <see cref="ConnectionPool{T}" /> class.
        /// </summary>
        /// <param name="logger">
        /// The logging instance.
        /// </param>
        /// <param name="limit">
        /// The amount of objects in the pool.
        /// </param>
        /// <param name="connectionTimeoutMinutes">
        /// Number of session timeout in minutes.
        /// </param>
        /// <param name="connectionProvider">
        /// The connection provider instance.
        /// </param>
        /// <exception cref="ArgumentNullException">
        /// An exception of type <see cref="ArgumentNullException"/> is thrown, if the argument <paramref name="connectionProvider"/> is not specified.
        /// </exception>
        /// <exception cref="ArgumentException">
        /// An exception of type <see cref="ArgumentException"/> is thrown, if the argument <paramref name="connectionTimeoutMinutes"/> is less or equal 0.
        /// </exception>
        public ConnectionPool(ILogging logger, int limit, int connectionTimeoutMinutes, IConnectionProvider<T> connectionProvider)
        {
            if (connectionProvider == null)
            {
                throw new ArgumentNullException(nameof(connectionProvider));
            }

            // A timeout of zero would make every connection count as timed out at once, because
            // the idle time is always at least zero.
            if (connectionTimeoutMinutes <= 0)
            {
                throw new ArgumentException("The connection timeout must be greater than 0.");
            }

            this.logger = logger ?? throw new ArgumentNullException(nameof(logger));
            // This goes through the Limit setter, so a limit of 0 or less throws ArgumentException
            // from the constructor too.
            this.Limit = limit;
            this.objectPool = new ObjectPool<T>(connectionProvider.CreateConnection);

            // Fixed at one minute: a connection marked for logout is released once it has been
            // idle this long, whatever the normal timeout is.
            this.connectionAfterLogoutDuration = new TimeSpan(0, 1, 0);

            this.connectionTimeoutDuration = new TimeSpan(0, connectionTimeoutMinutes, 0);

            // Every 30 seconds (cleanUpTimerInterval is in milliseconds) the cleanup runs on a
            // timer thread, concurrently with callers of GetObject and PutObject.
            cleanUpTimer = new Timer(cleanUpTimerInterval);
            cleanUpTimer.Elapsed += new ElapsedEventHandler(this.OnCleanUpTimerElapsed);
            cleanUpTimer.Start();
        }

        /// <summary>
        /// Represents the limit of count of object in <see cref="ConnectionPool{T}"/>.
        /// if this count is downsize from connection count -> the most recently used connections kept.
        /// </summary>
        public int Limit
        {
            get
            {
                return this.limit;
            }

            set
            {
                // With a limit of zero or less, PutObject would never pool anything and would
                // release every returned connection.
                if (value <= 0)
                {
                    throw new ArgumentException("The limit must be greater than 0.");
                }

                lock (this)
                {
                    this.limit = value;
                }
            }
        }

        /// <summary>
        /// Returns the number of objects in the <see cref="ConnectionPool{T}"/>.
        /// </summary>
        public int Count
        {
            get
            {
                return this.objectPool.Count;
            }
        }

        /// <summary>
        /// Removes all invalid objects from the <see cref="ConnectionPool{T}"/> instance.
        /// </summary>
        public void RemoveAllInvalidConnections()
        {
            // The pool is null after Dispose, so a cleanup tick arriving after that does nothing.
            if (this.objectPool == null)
            {
                return;
            }

            try
            {
                // The count is taken once, before the loop. Live connections are put back inside
                // the loop, so it takes at most this many objects out.
                int connectionCount = this.objectPool.Count;

                for (int index = 0; index < connectionCount; index++)
                {
                    // This passes false for creating new connections and skips released ones; null
                    // means the pool ran empty early.
                    var nextConnection = this.GetObject();

                    if (nextConnection == null)
                    {
                        continue;
                    }

                    // Timed-out connections are released and dropped rather than put back.
                    if (this.HasReachedTimeout(nextConnection))
                    {
                        nextConnection.Release();
                    }
                    else
                    {
                        // Released connections are dropped, not returned to the pool.
                        if (nextConnection.IsReleased)
                        { // release connection => has been closed
                            continue;
                        }

                        // PutObject releases the connection instead of pooling it when the pool is
                        // at its limit.
                        this.PutObject(nextConnection);
                    }
                }
            }
            catch (Exception ex)
            {
                // Errors are logged and swallowed because this runs from the cleanup timer.
                GlobalLog.Logger.WriteError(ex);
            }
        }

        /// <summary>
        /// Indicates whether the connection timeout is reached.
        /// </summary>
        /// <param name="connection">
        /// The connection instance.
        /// </param>
        /// <exception>
        /// An exception of type <see cref="ArgumentNullException"/> is thrown, 
        /// if the arguments <paramref name="connection"/> is not specified.
        /// </exception>
        /// <returns>
        /// <c>True</c> is the connection timeout is reached; otherwise, <c>false</c>.
        /// </returns>
        public bool HasReachedTimeout(T connection)
        {
            if (connection == null)
            {
                throw new ArgumentNullException(nameof(connection));
            }

            // With a 20-minute timeout: idle 90 s and marked for logout gives true through the
            // one-minute rule; idle 90 s and unmarked gives false; idle 20 min gives true either
            // way.
            var timeouted = connection.TimeSinceLastUsage >= this.connectionTimeoutDuration;

            return (connection.MarkedForLogout && connection.TimeSinceLastUsage >= this.connectionAfterLogoutDuration) || timeouted;
        }

        /// <summary>
        /// Clears the inner <see cref="IObjectPool{T}"/> instance.
        /// </summary>
        public void Clear()
        {
            this.objectPool.Clear();
        }

        /// <summary>
        /// Logouts all connections.
        /// </summary>
        public void LogoutAllConnections()
        {
            // Works on a copy, so the pool keeps its connections. They are only marked for logout
            // here and released later by the cleanup.
            T[] allConnections = this.objectPool.ToArray();

            if (allConnections != null &&
                allConnections.Length > 0)
            {
                for (int index = 0; index < allConnections.Length; index++)
                {
                    allConnections[index].Logout();
                }

                Array.Clear(allConnections, 0, allConnections.Length);
            }
        }

        /// <summary>
        /// Performs application-defined tasks associated with freeing, releasing, or 
        /// resetting unmanaged resources.
        /// </summary>
        public void Dispose()
        {
            // Set first, so GetObject, PutObject and enumeration throw from here on.
            this.isDisposed = true;

            if (cleanUpTimer != null)
            {
                // Stopping the timer first ends further cleanup ticks while the connections are
                // being released.
                cleanUpTimer.Stop();
                cleanUpTimer.Dispose();
            }

            foreach (T connection in this.objectPool)
            {
                // Release logs the session out. Dispose on the now released connection then calls
                // ExecuteLogout again.
                connection.Release();
                connection.Dispose();
            }

            if (this.objectPool != null)
            {
                this.objectPool.Dispose();
                this.objectPool = null;
            }
        }

        /// <summary>
        /// Gets an <see cref="IEnumerator{T}"/>, wich can be used to iterate throw the <see cref="ConnectionPool{T}"/> collection.
        /// </summary>
        /// <returns>
        /// An <see cref="IEnumerator{T}"/> for <see cref="ConnectionPool{T}"/>
        /// </returns>
        public IEnumerator<T> GetEnumerator()
        {
            if (this.isDisposed)
            {
                throw new InvalidOperationException("The object was already disposed.");
            }

            return this.objectPool.GetEnumerator();
        }

        /// <summary>
        /// Gets the object.
        /// </summary>
        /// <param name="poolRetrieveOptions">
        /// The pool retrieve options instance.
        /// </param>
        /// <exception cref="InvalidOperationException">
        /// An exception of type <see cref="InvalidOperationException"/> is thrown, if the object was already disposed.
        /// </exception>
        /// <exception cref="ArgumentNullException">
        /// An exception of type <see cref="ArgumentNullException"/> is thrown, if the argument <paramref name="poolRetrieveOptions"/> is not specified.
        /// </exception>
        /// <returns>A new object instance.</returns>
        public T GetObject(ConnectionPoolRetrieveOptions poolRetrieveOptions)
        {
            if (this.isDisposed)
            {
                throw new InvalidOperationException("The object was already disposed.");
            }

            if (poolRetrieveOptions == null)
            {
                throw new ArgumentNullException(nameof(poolRetrieveOptions));
            }

            T objectInstance = null;
            // Released connections that come out of the pool are discarded and the lookup is
            // repeated. The loop ends with a live connection or null.
            do
            {
                // With an LCID, only connections of that LCID match; without one, any pooled
                // connection does. CreateNew is passed through to the object pool.
                if (poolRetrieveOptions.LCID.HasValue)
                {
                    objectInstance = this.objectPool.GetObject(
                        (connection) =>
                        {
                            // The null-conditional operator makes a null entry not match instead
                            // of throwing.
                            return connection?.LCID == poolRetrieveOptions.LCID;
                        },
                        poolRetrieveOptions.CreateNew);
                }
                else
                {
                    objectInstance = this.objectPool.GetObject(poolRetrieveOptions.CreateNew);
                }
            } while (objectInstance != null && objectInstance.IsReleased);

            return objectInstance;
        }

        /// <summary>
        /// Puts a object into the pool.
        /// </summary>
        /// <param name="item">The object instance.</param>
        /// <exception cref="InvalidOperationException">
        /// An exception of type <see cref="InvalidOperationException"/> is thrown, if the object was already disposed.
        /// </exception>
        /// <exception cref="ArgumentNullException">
        /// An exception of type <see cref="ArgumentNullException"/> is thrown, if the argument <paramref name="item"/> is not specified.
        /// </exception>
        public void PutObject(T item)
        {
            if (this.isDisposed)
            {
                throw new InvalidOperationException("The object was already disposed.");
            }

            if (item == null)
            {
                throw new ArgumentNullException(nameof(item));
            }

            // At the limit the connection is released instead of pooled. With the limit of 20, a
            // 21st returned connection is logged out.
            if (this.Count < this.Limit)
            {
                this.objectPool.PutObject(item);
            }
            else
            {
                item.Release();
            }
        }

        /// <summary>
        /// Called whenever the clean up timer is elapsed.
        /// </summary>
        /// <param name="sender">The sender object.</param>
        /// <param name="e">The elapsed event args.</param>
        private void OnCleanUpTimerElapsed(object sender, ElapsedEventArgs e)
        {
            try
            {
                this.RemoveAllInvalidConnections();
            }
            catch (Exception ex)
            {
                // Reported to both logs; nothing propagates out of the timer handler.
                this.logger.Write("ConnectionPool.OnCleanUpTimerElapsed: " + ex.Message, LogLevel.Error);
                WindowsEventLogger.WriteEventLog("ConnectionPool.OnCleanUpTimerElapsed: " + ex.Message, System.Diagnostics.EventLogEntryType.Error);
            }
        }

        /// <summary>
        /// Gets an object from the pool.
        /// </summary>
        /// <returns>
        /// Returns an object from the pool.
        /// </returns>
        private T GetObject()
        {
            // Used only by the cleanup. It never creates connections and skips released ones.
            if (this.isDisposed)
            {
                throw new InvalidOperationException("The object was already disposed.");
            }

            T objectInstance;

            do
            {
                objectInstance = this.objectPool.GetObject(false);
            } while (objectInstance != null && objectInstance.IsReleased);

            return objectInstance;
        }

        /// <summary>
        /// Gets an <see cref="IEnumerator"/>, wich can be used to iterate throw the <see cref="ConnectionPool{T}"/> collection.
        /// </summary>
        /// <returns>
        /// An <see cref="IEnumerator"/> for <see cref="ConnectionPool{T}"/>
        /// </returns>
        IEnumerator IEnumerable.GetEnumerator()
        {
            if (this.isDisposed)
            {
                throw new InvalidOperationException("The object was already disposed.");
            }

            return this.objectPool.GetEnumerator();
        }
    }
}
