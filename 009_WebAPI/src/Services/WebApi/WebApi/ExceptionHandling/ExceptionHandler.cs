using System.Threading;
using System.Threading.Tasks;
using System.Web.Http.ExceptionHandling;
using Prinemex.WebService.Logging;

namespace Prinemex.WebService.WebAPI.ExceptionHandling
{
    /// <summary>
    /// Our default exception handler.
    /// </summary>
    public class ExceptionHandler : IExceptionHandler
    {
        /// <summary>
        /// Logger.
        /// </summary>
        private ILogging logger;

        /// <summary>
        /// Initializes a new instance of the <see cref="ExceptionHandler"/> class.
        /// </summary>
        /// <param name="logger">The logger.</param>
        public ExceptionHandler(ILogging logger)
        {
            // A logger is required. A null one fails at construction, not on the first error.
            this.logger = logger ?? throw new System.ArgumentNullException("logger");
        }

        /// <summary>
        /// Handle the exception.
        /// </summary>
        /// <param name="context">Exception handler context.</param>
        /// <param name="cancellationToken">The cancellation token.</param>
        /// <returns>async task.</returns>
        public virtual Task HandleAsync(ExceptionHandlerContext context, CancellationToken cancellationToken)
        {
            // Exceptions not caught at a top-level catch block are skipped and return a completed
            // task at once.
            if (!this.ShouldHandle(context))
            {
                return Task.FromResult(0);
            }

            return HandleExceptionAsync(context, cancellationToken);
        }

        /// <summary>
        /// Handle the exception.
        /// </summary>
        /// <param name="context">Exception handler context.</param>
        /// <param name="cancellationToken">The cancellation token.</param>
        /// <returns>async task.</returns>
        public virtual Task HandleExceptionAsync(ExceptionHandlerContext context, CancellationToken cancellationToken)
        {
            // The base implementation only logs and never sets context.Result, so the error
            // response is not changed here.
            this.HandleException(context);
            return Task.FromResult(0);
        }

        /// <summary>
        /// Handle the exception by writing trace messages.
        /// </summary>
        /// <param name="context">The exception handler context.</param>
        public virtual void HandleException(ExceptionHandlerContext context)
        {
            this.logger.WriteError(context.Exception);
        }

        /// <summary>
        /// Gets a value indicating whether the exception should be handled.
        /// </summary>
        /// <param name="context">The exception handler context.</param>
        /// <returns>True or false.</returns>
        public virtual bool ShouldHandle(ExceptionHandlerContext context)
        {
            // IsTopLevel restricts handling to the outermost catch points of the pipeline.
            return context.ExceptionContext.CatchBlock.IsTopLevel;
        }
    }
}
