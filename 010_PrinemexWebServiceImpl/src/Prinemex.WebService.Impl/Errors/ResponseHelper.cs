using Prinemex.WebService.Response;
using Prinemex.WebService.Response.Impl;

namespace Prinemex.WebService.Errors.Impl
{
    /// <summary>
    /// Creates the response containers that carry an error.
    /// </summary>
    public static class ResponseHelper
    {
        /// <summary>
        /// Creates a response container that returns the given error.
        /// </summary>
        /// <param name="error">the error to return</param>
        /// <returns>a response container whose <see cref="IResponseContainer.Error"/> is the given error</returns>
        public static IResponseContainer CreateErrorResponseContainer(IError error)
        {
            if (error == null)
            {
                throw new System.ArgumentNullException("error");
            }

            return new ResponseContainer
            {
                Error = error
            };
        }
    }
}
