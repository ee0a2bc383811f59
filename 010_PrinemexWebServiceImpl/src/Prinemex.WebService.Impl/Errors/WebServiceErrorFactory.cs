/*
 * Turns failures into the service's error model. Exceptions and raw HRESULTs enter through
 * CreateWebServiceError or ThrowWebServiceException. Both are unwrapped or mapped through
 * ConvertHResult, worded with GetDefaultMessage and tied to an object through one of the
 * GetObjectDetails overloads (path, name or id). An error that a WebServiceException already
 * carries keeps its message and code, and is rethrown unchanged rather than wrapped. Convert
 * translates both ways between IWebServiceError and the response-side IError, which also gets its
 * kind from GetErrorType. The class holds no state between calls.
 */
using System;
using System.Reflection;
using System.Runtime.ExceptionServices;
using PRINEMEXLib;
using Prinemex.WebService.Common;
using Prinemex.WebService.Common.Impl;
using Prinemex.WebService.Objects;

namespace Prinemex.WebService.Errors.Impl
{
    /// <summary>
    /// Creates the errors of the web service: maps the HRESULTs of the prinemex server (see <see cref="HResultConstants"/>)
    /// and the exceptions of the service to <see cref="ErrorCodes"/>, words a message that names the object concerned,
    /// and converts between <see cref="IWebServiceError"/> and the <see cref="IError"/> of the response containers.
    /// </summary>
    public class WebServiceErrorFactory : IWebServiceErrorFactory
    {
        /// <summary>
        /// The standard COM HRESULT for a method that is not implemented; unchecked is needed
        /// because 0x80004001 exceeds int.MaxValue and must wrap to the negative int that
        /// Exception.HResult holds.
        /// </summary>
        private const int E_NOTIMPL = unchecked((int)0x80004001);

        /// <inheritdoc />
        public IPrinemexExceptionDetails TryExtractPrinemexExceptionDetails(Exception exception)
        {
            // Walks the exception and its InnerException chain from the outside in, so a wrapper
            // such as TargetInvocationException is looked through; the first link that yields a
            // code wins.
            for (Exception current = exception; current != null; current = current.InnerException)
            {
                var webServiceException = current as WebServiceException;
                // A service exception is taken as it stands, since it is the only kind here that
                // carries an object identity; its HResult already equals its code.
                if (webServiceException != null)
                {
                    return new PrinemexExceptionDetails
                    {
                        ErrorCode = webServiceException.ErrorCode,
                        ObjectIdentity = webServiceException.ObjectIdentity
                    };
                }

                ErrorCodes errorCode = this.ConvertHResult(current.HResult);
                // Any HRESULT that ConvertHResult maps, including UNKNOWN_ERROR to Unknown, stops
                // the walk; only unmapped values move on to the inner exception.
                if (errorCode != ErrorCodes.WD_E_NO_ERROR_PARSABLE)
                {
                    return new PrinemexExceptionDetails { ErrorCode = errorCode };
                }
            }

            // Null means that no link in the chain had a recognised code, which is also the result
            // when the exception itself is null.
            return null;
        }

        /// <inheritdoc />
        public IWebServiceError Convert(IError error)
        {
            if (error == null)
            {
                throw new ArgumentNullException("error");
            }

            ErrorCodes errorCode;
            // Codes that are members of ErrorCodes pass through unchanged; any other number, such
            // as an HRESULT placed in an IError, is mapped by ConvertHResult.
            if (Enum.IsDefined(typeof(ErrorCodes), error.ErrorCode))
            {
                errorCode = (ErrorCodes)error.ErrorCode;
            }
            else
            {
                errorCode = this.ConvertHResult(error.ErrorCode);
                if (errorCode == ErrorCodes.WD_E_NO_ERROR_PARSABLE)
                {
                    // An unmapped value becomes Unknown; the WD_E_NO_ERROR_PARSABLE marker only
                    // comes out of Convert if the incoming code already was that member.
                    errorCode = ErrorCodes.Unknown;
                }
            }

            return new WebServiceError(error.Message, errorCode);
        }

        /// <inheritdoc />
        public IError Convert(IWebServiceError webServiceError)
        {
            if (webServiceError == null)
            {
                throw new ArgumentNullException("webServiceError");
            }

            // The int code keeps the enum value and the kind follows from it; e.g. ObjectNotFound
            // gives an Error of type FileNotFound, while any code without a case in GetErrorType
            // gives ErrorType.Error.
            return new Error(webServiceError.Message, (int)webServiceError.ErrorCode, GetErrorType(webServiceError.ErrorCode));
        }

        /// <inheritdoc />
        public ErrorCodes ConvertHResult(int hResult)
        {
            // Maps the known HRESULTs of the prinemex server, plus E_NOTIMPL, to service codes;
            // NO_OBJECTS and OBJECT_NOT_FOUND both become ObjectNotFound, and every other value
            // returns WD_E_NO_ERROR_PARSABLE, which callers test for to mean "not a known server
            // error".
            switch (hResult)
            {
                case HResultConstants.UNKNOWN_ERROR:
                    return ErrorCodes.Unknown;
                case E_NOTIMPL:
                    return ErrorCodes.E_NOT_IMPLEMENTED;
                case HResultConstants.NO_OBJECTS:
                case HResultConstants.OBJECT_NOT_FOUND:
                    return ErrorCodes.ObjectNotFound;
                case HResultConstants.MAX_LICENSES_REACHED:
                    return ErrorCodes.MaxLicensesReached;
                case HResultConstants.UNKNOWN_USERNAME_OR_PASSWORD:
                    return ErrorCodes.UnknownUsernameOrPassword;
                case HResultConstants.INVALID_RIGHTS:
                    return ErrorCodes.InvalidRights;
                case HResultConstants.ACCESS_DENIED:
                    return ErrorCodes.AccessDenied;
                case HResultConstants.CONTENT_NOT_READABLE:
                    return ErrorCodes.ContentNotReadable;
                case HResultConstants.OBJECT_ALREADY_LOCKED:
                    return ErrorCodes.ObjectAlreadyLocked;
                case HResultConstants.OBJECT_ALREADY_EXISTS:
                    return ErrorCodes.ObjectAlreadyExists;
                case HResultConstants.UNKNOWN_ATTRIBUTE:
                    return ErrorCodes.UnknownAttribute;
                case HResultConstants.OBJECT_NOT_EDITABLE:
                    return ErrorCodes.ObjectNotEditable;
                case HResultConstants.INVALID_OBJECT_TYPE:
                    return ErrorCodes.ObjectTypeNotFound;
                case HResultConstants.OBJECT_COMPONENT_NOT_LOCKED:
                    return ErrorCodes.ObjectComponentNotLocked;
                case HResultConstants.OBJECT_NOT_LOCKED:
                    return ErrorCodes.ObjectNotCheckedOut;
                default:
                    return ErrorCodes.WD_E_NO_ERROR_PARSABLE;
            }
        }

        /// <inheritdoc />
        public IWebServiceError CreateWebServiceError(Exception exception)
        {
            // The cast picks the IWSObjectIdentity overload; a call with just the exception would
            // bind to this same method and recurse.
            return this.CreateWebServiceError(exception, (IWSObjectIdentity)null);
        }

        /// <inheritdoc />
        public IWebServiceError CreateWebServiceError(Exception exception, IWMObject7 prinemexObject = null)
        {
            // The COM object is only used for wording here; a path that can't be read just leaves
            // the message without object details.
            return this.CreateErrorFromException(exception, GetObjectDetails(prinemexObject));
        }

        /// <inheritdoc />
        public IWebServiceError CreateWebServiceError(Exception exception, IWSObjectIdentity objectIdentity = null)
        {
            return this.CreateErrorFromException(exception, GetObjectDetails(objectIdentity));
        }

        /// <inheritdoc />
        public IWebServiceError CreateWebServiceError(int hResult, IWMObject7 prinemexObject = null)
        {
            // Takes a bare HRESULT instead of an exception, so the message comes only from
            // GetDefaultMessage and never from server text.
            return this.CreateErrorFromHResult(hResult, GetObjectDetails(prinemexObject));
        }

        /// <inheritdoc />
        public IWebServiceError CreateWebServiceError(int hResult, IWSObjectIdentity objectIdentity = null)
        {
            return this.CreateErrorFromHResult(hResult, GetObjectDetails(objectIdentity));
        }

        /// <inheritdoc />
        public IWebServiceError CreateWebServiceError(ErrorCodes errorCode, string objectDetails, string message = null)
        {
            // Only a null message is replaced by the default wording; an empty string passed as
            // the message is kept as it is.
            return new WebServiceError(message ?? GetDefaultMessage(errorCode, objectDetails), errorCode);
        }

        /// <inheritdoc />
        public void ThrowWebServiceException(Exception exception, IWMObject7 prinemexObject = null)
        {
            // The identity is converted from the COM object separately from the wording, so each
            // can fail on its own; it is null when the conversion fails.
            this.ThrowWebServiceException(exception, this.CreateWebServiceError(exception, prinemexObject), GetObjectIdentity(prinemexObject));
        }

        /// <inheritdoc />
        public void ThrowWebServiceException(Exception exception, IWSObjectIdentity objectIdentity = null)
        {
            // A WebServiceException passed in is rethrown as it is, so it keeps its own identity
            // and objectIdentity is then not applied.
            this.ThrowWebServiceException(exception, this.CreateWebServiceError(exception, objectIdentity), objectIdentity);
        }

        /// <inheritdoc />
        public void ThrowWebServiceException(ErrorCodes errorCode, IWMObject7 prinemexObject = null)
        {
            // The WebServiceException constructor copies the code into HResult, so code that reads
            // HResult gets the service code rather than a server HRESULT.
            throw new WebServiceException(this.CreateWebServiceError(errorCode, GetObjectDetails(prinemexObject)))
            {
                ObjectIdentity = GetObjectIdentity(prinemexObject)
            };
        }

        /// <inheritdoc />
        public void ThrowWebServiceException(ErrorCodes errorCode, IWSObjectIdentity objectIdentity = null)
        {
            throw new WebServiceException(this.CreateWebServiceError(errorCode, GetObjectDetails(objectIdentity)))
            {
                ObjectIdentity = objectIdentity
            };
        }

        /// <summary>
        /// Gets the kind of error that an error code stands for.
        /// </summary>
        /// <param name="errorCode">the error code</param>
        /// <returns>the kind of the error</returns>
        public static ErrorType GetErrorType(ErrorCodes errorCode)
        {
            // Groups codes into the kinds a caller can act on: not found, unauthenticated,
            // forbidden, bad input and connection problems; Default means no error, and every
            // other code, including Unknown, falls to ErrorType.Error.
            switch (errorCode)
            {
                case ErrorCodes.Default:
                    return ErrorType.NoError;

                case ErrorCodes.ObjectNotFound:
                case ErrorCodes.ObjectTypeNotFound:
                case ErrorCodes.NoAsyncSearchResults:
                    return ErrorType.FileNotFound;

                case ErrorCodes.AuthenticationError:
                case ErrorCodes.UnknownUsernameOrPassword:
                    return ErrorType.Unauthorized;

                case ErrorCodes.AuthorizationError:
                case ErrorCodes.AccessDenied:
                case ErrorCodes.InvalidRights:
                case ErrorCodes.ContentNotReadable:
                case ErrorCodes.InvalidObjectTypeRights:
                    return ErrorType.Forbidden;

                case ErrorCodes.InvalidEntity:
                case ErrorCodes.InvalidObjectIdentity:
                case ErrorCodes.UnknownAttribute:
                case ErrorCodes.InvalidAttributeValue:
                case ErrorCodes.DateValue:
                case ErrorCodes.InvalidTargetDocumentError:
                case ErrorCodes.InvalidTargetDirectoryError:
                case ErrorCodes.IllegalSearchOperator:
                case ErrorCodes.InvalidFulltextSearchValue:
                    return ErrorType.InvalidParameter;

                // InvalidPrinemexSession is the code that SessionException carries, so session
                // failures are reported with the Dcom kind.
                case ErrorCodes.InvalidPrinemexConnection:
                case ErrorCodes.InvalidPrinemexSession:
                case ErrorCodes.WorkflowConnectionError:
                case ErrorCodes.WorkflowSessionError:
                    return ErrorType.Dcom;

                default:
                    return ErrorType.Error;
            }
        }

        /// <summary>
        /// Words the message of an error code.
        /// </summary>
        /// <param name="errorCode">the error code</param>
        /// <param name="objectDetails">what names the object the error is about (its path), or for some codes the value concerned; may be empty</param>
        /// <returns>the message</returns>
        public static string GetDefaultMessage(ErrorCodes errorCode, string objectDetails)
        {
            // The three fragments below hold the object wording for the cases; with objectDetails
            // "/Docs/a.pdf" they are "The object '/Docs/a.pdf'", " of the object '/Docs/a.pdf'"
            // and " '/Docs/a.pdf'", and with null or empty details "The object", "" and "", so
            // each sentence still reads whole.
            bool hasDetails = !string.IsNullOrEmpty(objectDetails);
            string theObject = hasDetails ? string.Format("The object '{0}'", objectDetails) : "The object";
            string ofTheObject = hasDetails ? string.Format(" of the object '{0}'", objectDetails) : string.Empty;
            string named = hasDetails ? string.Format(" '{0}'", objectDetails) : string.Empty;

            switch (errorCode)
            {
                case ErrorCodes.Default:
                    return "No error.";
                case ErrorCodes.Unknown:
                    return "An unknown error occurred" + (hasDetails ? string.Format(" for the object '{0}'.", objectDetails) : ".");
                case ErrorCodes.WD_E_NO_ERROR_PARSABLE:
                    return "The error could not be parsed.";
                case ErrorCodes.InternalServiceError:
                    return "Internal service error. Check the log file for more details.";
                case ErrorCodes.E_NOT_IMPLEMENTED:
                    return "The operation is not implemented" + (hasDetails ? string.Format(" for the object '{0}'.", objectDetails) : ".");
                case ErrorCodes.GeneralError:
                    return "An error occurred" + (hasDetails ? string.Format(" for the object '{0}'.", objectDetails) : ".");
                case ErrorCodes.InvalidEntity:
                    return theObject + " has the wrong entity for this operation.";
                case ErrorCodes.InvalidServiceConfiguration:
                    return "The configuration of the web service is invalid.";
                case ErrorCodes.GeneralPlugInError:
                    return "An error occurred in a plug-in.";
                case ErrorCodes.InsufficientPrinemexServerVersion:
                    // For this code objectDetails carries the required server version rather than
                    // an object path.
                    return "The version of the prinemex server is not supported." + (hasDetails ? string.Format(" Required prinemex server version: {0}.", objectDetails) : string.Empty);
                case ErrorCodes.InvalidPrinemexConnection:
                    return "The prinemex connection is not available.";
                case ErrorCodes.InvalidPrinemexSession:
                    return "The prinemex session is not available.";
                case ErrorCodes.LicenseExpired:
                    return "The license has expired.";
                case ErrorCodes.MaxLicensesReached:
                    // Matches MaxLicensesReachedException.DefaultMessage word for word.
                    return "The maximum number of licenses were reached.";
                case ErrorCodes.InvalidObjectIdentity:
                    return theObject + " is not identified: an id or a location and a name must be given.";
                case ErrorCodes.ObjectNotFound:
                    return theObject + " could not be found.";
                case ErrorCodes.ObjectNotCreatable:
                    return theObject + " could not be created.";
                case ErrorCodes.ObjectAlreadyExists:
                    return theObject + " already exists.";
                case ErrorCodes.ObjectAlreadyLocked:
                    return theObject + " is locked by another user.";
                case ErrorCodes.ObjectNotLockable:
                    return theObject + " could not be locked.";
                case ErrorCodes.ObjectNotEditable:
                    return theObject + " is not editable.";
                case ErrorCodes.ObjectNotCheckedOut:
                    return theObject + " is not checked out.";
                case ErrorCodes.ObjectComponentNotLocked:
                    return theObject + " is not locked for this operation.";
                case ErrorCodes.EditAttributesNotAllowed:
                    return "Editing the attributes" + ofTheObject + " is not allowed.";
                case ErrorCodes.CannotSetLock:
                    return "The lock" + ofTheObject + " could not be set.";
                case ErrorCodes.ObjectNotDeletable:
                    return theObject + " could not be deleted.";
                case ErrorCodes.NotManuallyArchivable:
                    return theObject + " can not be archived manually.";
                case ErrorCodes.IsAlreadyArchived:
                    return theObject + " has already been archived.";
                case ErrorCodes.HtmlPreviewTimeout:
                    return "The html preview" + ofTheObject + " was not generated within the time allowed.";
                case ErrorCodes.HtmlPreviewEmptyDocument:
                    return theObject + " is empty and therefore a preview can not be generated.";
                case ErrorCodes.HtmlPreviewDocumentNotGenerated:
                    return "The html preview" + ofTheObject + " could not be generated.";
                case ErrorCodes.InvalidTargetDocumentError:
                    return "The target document" + named + " is invalid.";
                case ErrorCodes.DirectoryNotEmpty:
                    return "The directory" + named + " is not empty.";
                case ErrorCodes.InvalidTargetDirectoryError:
                    return "The target directory" + named + " is invalid.";
                case ErrorCodes.ExecuteWebServiceContainerWorkLocked:
                    return "The work lock of the directory" + named + " could not be changed.";
                case ErrorCodes.AuthorizationError:
                    return "The request is not authorized.";
                case ErrorCodes.AuthenticationError:
                    return "The authentication failed.";
                case ErrorCodes.UnknownUsernameOrPassword:
                    return "Unknown user name or wrong password.";
                case ErrorCodes.AccessDenied:
                    return "Access to the object" + named + " denied.";
                case ErrorCodes.InvalidJwtSigningSecret:
                    return "The configured JWT signing secret is invalid.";
                case ErrorCodes.InvalidJwtTimeToLive:
                    return "The configured JWT time to live is invalid.";
                case ErrorCodes.InvalidRights:
                    return "The rights of the user are insufficient" + (hasDetails ? string.Format(" for the object '{0}'.", objectDetails) : ".");
                case ErrorCodes.ContentNotReadable:
                    return "The content" + ofTheObject + " could not be read.";
                case ErrorCodes.UnknownAttribute:
                    return "An attribute" + ofTheObject + " is unknown.";
                case ErrorCodes.InvalidAttributeValue:
                    return "An attribute value" + ofTheObject + " is invalid.";
                case ErrorCodes.DateValue:
                    return "A value could not be converted into the type of its attribute" + (hasDetails ? string.Format(" '{0}'.", objectDetails) : ".");
                case ErrorCodes.ObjectTypeNotFound:
                    return "The object type" + named + " could not be found.";
                case ErrorCodes.ObjectTypeAlreadySet:
                    return theObject + " has an object type already set.";
                case ErrorCodes.GeneralSearchError:
                    return "The search failed.";
                case ErrorCodes.SearchTimeOut:
                    return "The search has timed out.";
                case ErrorCodes.SearchObjectsCollectionWasNull:
                    return "The search returned no result collection.";
                case ErrorCodes.IllegalSearchOperator:
                    return "The search operator is missing or not allowed.";
                case ErrorCodes.InvalidObjectTypeRights:
                    return "The rights on the object type" + named + " are insufficient.";
                case ErrorCodes.InvalidFulltextSearchValue:
                    return "The fulltext search value is invalid.";
                case ErrorCodes.GeneralAsyncSearchError:
                    return "The asynchronous search failed.";
                case ErrorCodes.AsyncSearchDisposeError:
                    return "The search" + named + " can't be disposed.";
                case ErrorCodes.NoAsyncSearchResults:
                    // For this code objectDetails is the search ID; e.g. "7" gives "No search
                    // results for ID '7' could be found."
                    return "No search results" + (hasDetails ? string.Format(" for ID '{0}'", objectDetails) : string.Empty) + " could be found.";
                case ErrorCodes.GeneralWorkflowError:
                    return "A workflow error occurred.";
                case ErrorCodes.WorkflowConnectionError:
                    return "The workflow connection could not be established.";
                case ErrorCodes.WorkflowSessionError:
                    return "The workflow session could not be created.";
                default:
                    // Codes without their own wording still get a sentence with their number; e.g.
                    // such a code with value n and no details gives "An error occurred (code n)."
                    return string.Format("An error occurred{0} (code {1}).",
                        hasDetails ? string.Format(" for the object '{0}'", objectDetails) : string.Empty, (int)errorCode);
            }
        }

        /// <summary>
        /// The checks run in a fixed order: unwrap wrappers, keep service errors, then server
        /// HRESULTs with the service's wording, then the exception's own message with a generic
        /// code.
        /// </summary>
        private IWebServiceError CreateErrorFromException(Exception exception, string objectDetails)
        {
            if (exception == null)
            {
                throw new ArgumentNullException("exception");
            }

            // the exception that a reflection call or a task wraps is the one that tells
            if ((exception is TargetInvocationException || exception is AggregateException) && exception.InnerException != null)
            {
                // The recursion strips nested wrappers one level at a time; for an
                // AggregateException, InnerException is only the first of its exceptions, so the
                // others are not reflected in the error.
                return this.CreateErrorFromException(exception.InnerException, objectDetails);
            }

            // an error the service already worded
            var webServiceException = exception as WebServiceException;
            if (webServiceException != null)
            {
                // The message and code are taken over as they are; objectDetails is not applied,
                // so the wording is whatever the exception was created with.
                return new WebServiceError(webServiceException.Message, webServiceException.ErrorCode);
            }

            ErrorCodes errorCode = this.ConvertHResult(exception.HResult);
            // Unknown is excluded so that an UNKNOWN_ERROR HRESULT keeps the exception's own text
            // below instead of the generic "An unknown error occurred."
            if (errorCode != ErrorCodes.WD_E_NO_ERROR_PARSABLE && errorCode != ErrorCodes.Unknown)
            {
                // an error of the prinemex server: the service's words, with the server's
                string message = GetDefaultMessage(errorCode, objectDetails);
                string serverMessage = (exception.Message ?? string.Empty).Trim();
                // The server text is appended in brackets unless it is empty or equal to the
                // wording, ignoring case; e.g. ObjectAlreadyLocked for "/A/b.docx" with the server
                // text "Locked" gives "The object '/A/b.docx' is locked by another user.
                // (Locked)".
                if (serverMessage.Length > 0 && !message.Equals(serverMessage, StringComparison.OrdinalIgnoreCase))
                {
                    message = string.Format("{0} ({1})", message, serverMessage);
                }

                return new WebServiceError(message, errorCode);
            }

            if (exception is NotImplementedException || exception is NotSupportedException)
            {
                // This is reached only when the HResult gave no usable server code; these two
                // exception types then become E_NOT_IMPLEMENTED, even if the HResult was
                // UNKNOWN_ERROR.
                errorCode = ErrorCodes.E_NOT_IMPLEMENTED;
            }
            else if (errorCode != ErrorCodes.Unknown)
            {
                // Any other exception whose HResult matched no case, such as an ordinary .NET
                // exception, becomes GeneralError; one with UNKNOWN_ERROR stays Unknown.
                errorCode = ErrorCodes.GeneralError;
            }

            string exceptionMessage = exception.Message;
            if (string.IsNullOrEmpty(exceptionMessage))
            {
                // The default wording is used only when the exception has no message of its own;
                // e.g. GeneralError with details "/A" gives "An error occurred for the object
                // '/A'."
                exceptionMessage = GetDefaultMessage(errorCode, objectDetails);
            }

            return new WebServiceError(exceptionMessage, errorCode);
        }

        private IWebServiceError CreateErrorFromHResult(int hResult, string objectDetails)
        {
            ErrorCodes errorCode = this.ConvertHResult(hResult);
            // An unmapped HRESULT is reported as Unknown, with the raw value appended so that it
            // is not lost; X8 prints all 32 bits as eight uppercase hex digits, so a negative
            // HRESULT shows without a sign.
            if (errorCode == ErrorCodes.WD_E_NO_ERROR_PARSABLE)
            {
                return new WebServiceError(
                    string.Format("{0} (HRESULT 0x{1:X8})", GetDefaultMessage(ErrorCodes.Unknown, objectDetails), hResult),
                    ErrorCodes.Unknown);
            }

            // Mapped HRESULTs get the service wording only, since there is no exception message to
            // append here.
            return new WebServiceError(GetDefaultMessage(errorCode, objectDetails), errorCode);
        }

        private void ThrowWebServiceException(Exception exception, IWebServiceError webServiceError, IWSObjectIdentity objectIdentity)
        {
            // ExceptionDispatchInfo keeps the original stack trace, which a plain throw of the
            // variable would reset.
            if (exception is WebServiceException)
            {
                // already an error of the service (e.g. MaxLicensesReachedException): throw it as it is
                ExceptionDispatchInfo.Capture(exception).Throw();
            }

            // This is reached only for other exceptions, since Throw never returns. The original
            // becomes InnerException, and the new exception's HResult is the service code, so
            // TryExtractPrinemexExceptionDetails stops at this outer exception.
            throw new WebServiceException(webServiceError, exception)
            {
                ObjectIdentity = objectIdentity
            };
        }

        /// <summary>
        /// Picks the most telling name for messages: LocationComplete, else Name, else "Id: n" for
        /// a positive id, else null; e.g. an identity with only Id 42 set gives "Id: 42" and so
        /// "The object 'Id: 42' could not be found."
        /// </summary>
        private static string GetObjectDetails(IWSObjectIdentity objectIdentity)
        {
            if (objectIdentity == null)
            {
                return null;
            }

            string locationComplete = objectIdentity.LocationComplete;
            if (!string.IsNullOrEmpty(locationComplete))
            {
                return locationComplete;
            }

            if (!string.IsNullOrEmpty(objectIdentity.Name))
            {
                return objectIdentity.Name;
            }

            if (objectIdentity.Id > 0)
            {
                return string.Format("Id: {0}", objectIdentity.Id);
            }

            // Null makes GetDefaultMessage fall back to the wording without an object.
            return null;
        }

        private static string GetObjectDetails(IWMObject7 prinemexObject)
        {
            if (prinemexObject == null)
            {
                return null;
            }

            // The path comes first, then the name, which may itself be null or empty; in that case
            // GetDefaultMessage words the message without details.
            try
            {
                string path = prinemexObject.aPath;
                if (!string.IsNullOrEmpty(path))
                {
                    return path;
                }

                return prinemexObject.aName;
            }
            catch (Exception)
            {
                // the object may be gone with the error: then it has no path to name
                return null;
            }
        }

        private static IWSObjectIdentity GetObjectIdentity(IWMObject7 prinemexObject)
        {
            if (prinemexObject == null)
            {
                return null;
            }

            try
            {
                return Converter.WMObjectToObjectIdentity(prinemexObject);
            }
            catch (Exception)
            {
                // A failed conversion gives null, so the error being thrown is not replaced by a
                // conversion failure.
                return null;
            }
        }
    }
}
