namespace Prinemex.WebService.Connection.Impl
{
    using System;

    using Prinemex.WebService;
    using Prinemex.WebService.Extensions;
    using Prinemex.WebService.Logging;

    /// <summary>
    /// Represents a prinemex object instance creator.
    /// </summary>
    public class PrinemexConnectionProvider : IConnectionProvider<IPrinemexConnection>
    {
        /// <summary>
        /// The logging instance.
        /// </summary>
        private readonly ILogging logger;

        /// <summary>
        /// Initializes a new instance of the <see cref="PrinemexConnectionProvider" /> class.
        /// </summary>
        /// <param name="logger">
        /// The logging instance.
        /// </param>
        /// <exception cref="ArgumentNullException">
        /// An exception of type <see cref="ArgumentNullException" /> is thrown, if the argument <paramref name="logger" /> is not specified.
        /// </exception>
        public PrinemexConnectionProvider(ILogging logger)
        {
            this.logger = logger ?? throw new ArgumentNullException(nameof(logger));
        }

        /// <summary>
        /// Creates a new prinemex connection instance.
        /// </summary>
        /// <returns>
        /// The prinemex connection instance.
        /// </returns>
        public IPrinemexConnection CreateConnection()
        {
            // Every call builds a new connection with its own COM connection object.
            // ConnectionPool hands this method to its ObjectPool as the factory.
            return new PrinemexConnection(this.logger);
        }
    }
}
