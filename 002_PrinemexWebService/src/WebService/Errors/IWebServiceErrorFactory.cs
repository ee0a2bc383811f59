/*
 * Converts between IError and IWebServiceError, maps HRESULTs to ErrorCodes, and builds or throws
 * service errors from exceptions, HRESULTs or codes, optionally naming an IWMObject7 or an object
 * identity.
 */
using System;
using PRINEMEXLib;
using Prinemex.WebService.Objects;

namespace Prinemex.WebService.Errors
{
	public interface IWebServiceErrorFactory
  {
	  IPrinemexExceptionDetails TryExtractPrinemexExceptionDetails(Exception exception);

		IWebServiceError Convert(IError error);
	  IError Convert(IWebServiceError webServiceError);

	  ErrorCodes ConvertHResult(int hResult);

	  IWebServiceError CreateWebServiceError(Exception exception);
	  /// <summary>
	  /// A call with only an exception binds to the one-parameter overload above, but passing a
	  /// bare null as the second argument ties these two overloads and does not compile without a
	  /// cast.
	  /// </summary>
	  IWebServiceError CreateWebServiceError(Exception exception, IWMObject7 prinemexObject = null);
	  IWebServiceError CreateWebServiceError(Exception exception, IWSObjectIdentity objectIdentity = null);

	  /// <summary>
	  /// No overload takes just an int, so a call with only an hResult ties these two; pass a typed
	  /// second argument such as (IWMObject7)null.
	  /// </summary>
	  IWebServiceError CreateWebServiceError(int hResult, IWMObject7 prinemexObject = null);
	  IWebServiceError CreateWebServiceError(int hResult, IWSObjectIdentity objectIdentity = null);

	  IWebServiceError CreateWebServiceError(ErrorCodes errorCode, string objectDetails, string message = null);

	  /// <summary>
	  /// The same tie applies here and to the ErrorCodes pair below: a call with one argument needs
	  /// a typed second argument to pick an overload.
	  /// </summary>
	  void ThrowWebServiceException(Exception exception, IWMObject7 prinemexObject = null);
	  void ThrowWebServiceException(Exception exception, IWSObjectIdentity objectIdentity = null);

	  void ThrowWebServiceException(ErrorCodes errorCode, IWMObject7 prinemexObject = null);
	  void ThrowWebServiceException(ErrorCodes errorCode, IWSObjectIdentity objectIdentity = null);
	}
}
