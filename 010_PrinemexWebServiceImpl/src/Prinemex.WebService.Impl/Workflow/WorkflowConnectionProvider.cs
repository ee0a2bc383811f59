/*
 * Factory that returns a new WorkflowConnection on every CreateConnection call, each one sharing
 * the logger given here, which must not be null.
 */
using System;
using Prinemex.WebService.Connection.Impl;
using Prinemex.WebService.Logging;

namespace Prinemex.WebService.Impl.Workflow
{
    public class WorkflowConnectionProvider : IConnectionProvider<IWorkflowConnection>
    {
        private readonly ILogging logger;

        public WorkflowConnectionProvider(ILogging logger)
        {
            if (logger == null)
            {
                throw new ArgumentNullException("logger");
            }

            this.logger = logger;
        }

        public IWorkflowConnection CreateConnection()
        {
            return new WorkflowConnection(this.logger);
        }
    }
}
