namespace Prinemex.WebService.Connection.Impl
{
    using System;

    using Context.Impl;
    using Prinemex.WebService.Extensions;
    using Prinemex.WebService.Logging;

    /// <summary>
    /// Represents a prinemex connection pool provider instance wich create or contains a sigle connection pool instance.
    /// </summary>
    public class PrinemexConnectionPoolProvider : ConnectionPoolProvider<IPrinemexConnection>
    {
        /// <summary>
        /// The prinemex connection provider instance.
        /// </summary>
        private readonly IConnectionProvider<IPrinemexConnection> connectionProvider;

        /// <summary>
        /// Initializes a new instance of the <see cref="PrinemexConnectionPoolProvider"/> class.
        /// </summary>
        /// <param name="logger">
        /// The logging instance.
        /// </param>
        /// <param name="connectionProvider">
        /// The connection provider instance.
        /// </param>
        /// <exception cref="ArgumentNullException">
        /// An exception of type <see cref="ArgumentNullException"/> is thrown, if the argument <paramref name="logger"/> is not specified.
        /// </exception>
        public PrinemexConnectionPoolProvider(ILogging logger, IConnectionProvider<IPrinemexConnection> connectionProvider)
            : base(logger)
        {
            this.connectionProvider = connectionProvider ?? throw new ArgumentNullException(nameof(connectionProvider));
        }

        /// <summary>
        /// Creates a <see cref="ConnectionPool{T}"/> instance.
        /// </summary>
        /// <returns>
        /// An instance of type <see cref="ConnectionPool{T}"/>.
        /// </returns>
        public override ConnectionPool<IPrinemexConnection> CreateConnectionPool()
        {
            // Each pool keeps at most 20 idle connections. The timeout comes from ServiceContext,
            // and a value of 0 or less makes the ConnectionPool constructor throw
            // ArgumentException. Every new pool also starts its own cleanup timer.
            return new ConnectionPool<IPrinemexConnection>(
                this.Logger,
                20,
                ServiceContext.SessionTimeoutMinutes,
                this.connectionProvider);
        }
    }
}
