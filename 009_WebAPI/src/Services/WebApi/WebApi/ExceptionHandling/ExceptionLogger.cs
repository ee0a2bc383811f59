using System;
using System.Collections;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using System.Web.Http.ExceptionHandling;

namespace Prinemex.WebService.WebAPI.ExceptionHandling
{
    /// <summary>
    /// Our default exception logging.
    /// </summary>
    public abstract class ExceptionLogger : IExceptionLogger
    {
        /// <summary>
        /// The logging key.
        /// </summary>
        internal const string LoggedByKey = "MS_LoggedBy";

        /// <summary>
        /// Log the exception.
        /// </summary>
        /// <param name="context">The exception logger context.</param>
        /// <param name="cancellationToken">The cancellation token.</param>
        /// <returns>The async task.</returns>
        public Task LogAsync(ExceptionLoggerContext context, CancellationToken cancellationToken)
        {
            // An exception is logged once per logger instance, even when several pipeline stages
            // report it.
            if (!ShouldLog(context))
            {
                return Task.FromResult(0);
            }

            return LogCoreAsync(context, cancellationToken);
        }

        /// <summary>
        /// Logs the exception.
        /// </summary>
        /// <param name="context">The exception logger context.</param>
        /// <param name="cancellationToken">The cancellation token.</param>
        /// <returns>The async task.</returns>
        public Task LogCoreAsync(ExceptionLoggerContext context, CancellationToken cancellationToken)
        {
            this.LogCore(context);
            return Task.FromResult(0);
        }

        /// <summary>
        /// Log the exception.
        /// </summary>
        /// <param name="context">The exception logger context.</param>
        public abstract void LogCore(ExceptionLoggerContext context);

        /// <summary>
        /// Gets a value indicating whether should log or not.
        /// </summary>
        /// <param name="context">The exception logger context.</param>
        /// <returns>Log or not log.</returns>
        public bool ShouldLog(ExceptionLoggerContext context)
        {
            if (context == null)
            {
                throw new ArgumentNullException("context");
            }

            // When nothing can be recorded on the exception, it is logged anyway and may then be
            // logged again.
            IDictionary exceptionData = context.ExceptionContext.Exception.Data;
            if (exceptionData == null || exceptionData.IsReadOnly)
            {
                return true;
            }

            ICollection<object> loggedBy;

            if (exceptionData.Contains(LoggedByKey))
            {
                loggedBy = exceptionData[LoggedByKey] as ICollection<object>;
                // A key holding something other than an ICollection<object> is not touched;
                // logging still happens.
                if (loggedBy == null)
                {
                    return true;
                }

                // Contains uses reference equality here, so two instances of the same logger type
                // each log once.
                if (loggedBy.Contains(this))
                {
                    return false;
                }
            }
            else
            {
                loggedBy = new List<object>();
                // The first logger to see the exception creates the shared list under LoggedByKey.
                exceptionData.Add(LoggedByKey, loggedBy);
            }

            loggedBy.Add(this);
            return true;
        }
    }
}
