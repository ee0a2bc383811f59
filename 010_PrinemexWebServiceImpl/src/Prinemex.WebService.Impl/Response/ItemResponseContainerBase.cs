using System;
using System.Linq;
using System.Runtime.Serialization;
using System.Text.RegularExpressions;
using PRINEMEXLib;
using Prinemex.WebService.Common.Impl;
using Prinemex.WebService.Errors;
using Prinemex.WebService.Errors.Impl;
using Prinemex.WebService.Objects;
using Prinemex.WebService.Objects.Impl;

namespace Prinemex.WebService.Response.Impl
{
    /// <summary>
    /// The base of the response containers that return one object: creates a container of the type
    /// <typeparamref name="T"/> for an object, an error or both.
    /// </summary>
    /// <typeparam name="T">the type of the response container to create</typeparam>
    [DataContract()]
    public abstract class ItemResponseContainerBase<T> : ResponseContainer
        where T : IItemResponseContainer, new()
    {
        private const string MessagePartSeparator = "+?+";

        /// <summary>
        /// Creates a response container that returns the object.
        /// </summary>
        /// <param name="item">the object to return</param>
        /// <returns>the response container</returns>
        public static T CreateResponseContainer(IWSObject item)
        {
            T responseContainer = new T();
            if (item != null)
            {
                responseContainer.Item = item;
            }

            return responseContainer;
        }

        /// <summary>
        /// Creates a response container that returns the prinemex object.
        /// </summary>
        /// <param name="prinemexObject">the prinemex object to return</param>
        /// <returns>the response container</returns>
        public static T CreateResponseContainer(IWMObject7 prinemexObject)
        {
            return CreateResponseContainer(prinemexObject, null);
        }

        /// <summary>
        /// Creates a response container that returns the prinemex object (where there is one)
        /// and the error of the exception (where there is one).
        /// </summary>
        /// <param name="prinemexObject">the prinemex object to return, or null</param>
        /// <param name="exception">the exception to return as error, or null</param>
        /// <returns>the response container</returns>
        public static T CreateResponseContainer(IWMObject7 prinemexObject, Exception exception)
        {
            T responseContainer = new T();

            if (prinemexObject != null)
            {
                try
                {
                    responseContainer.Item = Converter.WMObjectToObject(prinemexObject);
                }
                catch (Exception conversionException)
                {
                    if (exception == null)
                    {
                        throw;
                    }

                    // the error of the exception is what the caller reports; the object may be gone with it
                    Logging.Impl.GlobalLog.Logger.WriteError(conversionException);
                }
            }

            if (exception != null)
            {
                IWebServiceErrorFactory webServiceErrorFactory = new WebServiceErrorFactory();
                responseContainer.Error = webServiceErrorFactory.Convert(webServiceErrorFactory.CreateWebServiceError(exception, prinemexObject));
            }

            return responseContainer;
        }

        /// <summary>
        /// Creates a response container that returns the object identity and the error of the exception.
        /// </summary>
        /// <param name="objectIdentity">the object the error is about, or null</param>
        /// <param name="exception">the exception to return as error, or null</param>
        /// <returns>the response container</returns>
        public static T CreateResponseContainer(IWSObjectIdentity objectIdentity, Exception exception)
        {
            IError error = null;
            if (exception != null)
            {
                IWebServiceErrorFactory webServiceErrorFactory = new WebServiceErrorFactory();
                error = webServiceErrorFactory.Convert(webServiceErrorFactory.CreateWebServiceError(exception, objectIdentity));
            }

            return CreateResponseContainer(objectIdentity, error);
        }

        /// <summary>
        /// Creates a response container that returns the object identity and the error.
        /// </summary>
        /// <param name="objectIdentity">the object the error is about, or null</param>
        /// <param name="error">the error to return, or null</param>
        /// <returns>the response container</returns>
        public static T CreateResponseContainer(IWSObjectIdentity objectIdentity, IError error)
        {
            T responseContainer = new T();
            if (objectIdentity != null)
            {
                responseContainer.Item = objectIdentity as IWSObject ?? new WSObject(objectIdentity);
            }

            responseContainer.Error = error;

            return responseContainer;
        }

        /// <summary>
        /// Creates a response container that returns the error of the exception.
        /// </summary>
        /// <param name="exception">the exception to return as error</param>
        /// <returns>the response container</returns>
        public static T CreateResponseContainer(Exception exception)
        {
            return CreateResponseContainer((IWMObject7)null, exception);
        }

        /// <summary>
        /// Creates a response container that returns the error.
        /// </summary>
        /// <param name="error">the error to return</param>
        /// <returns>the response container</returns>
        public static T CreateResponseContainer(IError error)
        {
            T responseContainer = new T();
            responseContainer.Error = error;

            return responseContainer;
        }

        /// <summary>
        /// Makes the message of an error that the prinemex server reported readable for a person:
        /// drops the HRESULT notes of the COM layer and joins the parts that the server separates by "+?+".
        /// </summary>
        /// <param name="error">the error whose message is changed; nothing happens for null</param>
        public static void MakeErrorMessageReadable(IError error)
        {
            if (error == null)
            {
                return;
            }

            string message = error.Message ?? string.Empty;

            message = Regex.Replace(message, @"\(?Exception from HRESULT: 0x[0-9A-Fa-f]{8}\)?", string.Empty);

            var parts = message
                .Split(new[] { MessagePartSeparator }, StringSplitOptions.RemoveEmptyEntries)
                .Select(part => Regex.Replace(part, @"\s+", " ").Trim().TrimEnd(':', ';', ',').Trim())
                .Where(part => part.Length > 0)
                .Distinct()
                .ToArray();

            message = string.Join(" ", parts.Select(part => part.EndsWith(".") || part.EndsWith("!") || part.EndsWith("?") ? part : part + "."));

            if (message.Length == 0)
            {
                message = string.Format("An error occurred (code {0}).", error.ErrorCode);
            }

            error.Message = message;
        }
    }
}
