/*
 * Builds the pool for workflow connections and hands it the injected provider, so the pool can
 * create WorkflowConnection instances when it needs them.
 */
using System;
using Prinemex.WebService.Connection.Impl;
using Prinemex.WebService.Context.Impl;
using Prinemex.WebService.Logging;

namespace Prinemex.WebService.Impl.Workflow
{
    public class WorkflowConnectionPoolProvider : ConnectionPoolProvider<IWorkflowConnection>
    {
        private readonly IConnectionProvider<IWorkflowConnection> connectionProvider;

        public WorkflowConnectionPoolProvider(ILogging logger, IConnectionProvider<IWorkflowConnection> connectionProvider)
            : base(logger)
        {
            if (connectionProvider == null)
            {
                throw new ArgumentNullException("connectionProvider");
            }

            this.connectionProvider = connectionProvider;
        }

        /// <summary>
        /// Creates the connection pool.
        /// </summary>
        /// <returns></returns>
        public override ConnectionPool<IWorkflowConnection> CreateConnectionPool()
        {
            // The pool holds at most 20 connections, and its connection timeout is read from
            // ServiceContext.SessionTimeoutMinutes each time a pool is created.
            return new ConnectionPool<IWorkflowConnection>(logger: this.Logger, limit: 20, connectionTimeoutMinutes: ServiceContext.SessionTimeoutMinutes, connectionProvider: this.connectionProvider);
        }
    }
}
