/*
 * Builds an error response container by wrapping the given message, code and error type in an
 * Error and passing it to ResponseHelper.
 */
namespace Prinemex.WebService.WCF.Service.Response
{
  using Prinemex.WebService.Common.Impl;
  using Prinemex.WebService.Errors;
  using Prinemex.WebService.Errors.Impl;
  using Prinemex.WebService.Response;

  internal class WcfApiResponseHelper
  {
    #region Methods

    internal static IResponseContainer CreateErrorResponse(string inErrorMessage, int inErrorCode, ErrorType inErrorType)
    {
      return ResponseHelper.CreateErrorResponseContainer(new Error(inErrorMessage, inErrorCode, inErrorType));
    }

    #endregion
  }
}
